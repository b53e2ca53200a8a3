using UnityEngine;

/// <summary>
/// Scaled by deltaTime, so speed is degrees per second about local Z.
/// </summary>
public class Rotate : MonoBehaviour 
{
    public int speed = 5;

	// Update is called once per frame
	void Update ()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);  
	}
}
