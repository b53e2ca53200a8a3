/*
 * Moves its object every frame by per-axis speeds scaled by frame time, so each speed is in local
 * units per second.
 */
using UnityEngine;

public class ModularTerrainCameraControl : MonoBehaviour {

	[Range(-100.0f,100.0f)]public float cameraMoveSpeed_x = 0.0f;
	[Range(-100.0f,100.0f)]public float cameraMoveSpeed_y = 0.0f;
	[Range(-100.0f,100.0f)]public float cameraMoveSpeed_z = 0.0f;

	// Update is called once per frame
	void Update () {

		gameObject.transform.Translate(cameraMoveSpeed_x * Time.deltaTime , cameraMoveSpeed_y * Time.deltaTime, cameraMoveSpeed_z * Time.deltaTime);
	}
}
