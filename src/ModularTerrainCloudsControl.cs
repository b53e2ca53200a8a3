/*
 * Drifts its object along local x and z at per-second speeds and never changes its height.
 */
using UnityEngine;

public class ModularTerrainCloudsControl : MonoBehaviour {

	[Range(-10.0f,10.0f)]public float cloudsMoveSpeed_x = 0.0f;
	[Range(-10.0f,10.0f)]public float cloudsMoveSpeed_z = 0.0f;
	// Update is called once per frame
	void Update () {

		gameObject.transform.Translate(cloudsMoveSpeed_x * Time.deltaTime , 0.0f, cloudsMoveSpeed_z * Time.deltaTime);
	}
}
