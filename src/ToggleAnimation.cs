using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the toggle's handle to its on or off position whenever the toggle changes.
/// </summary>
[RequireComponent(typeof(Toggle))]
public class ToggleAnimation : MonoBehaviour
{
	public Transform handle;
	public Vector3 onPosition;
	public Vector3 offPosition;

	private void Awake()
	{
		GetComponent<Toggle>().onValueChanged.AddListener(OnTargetToggleValueChanged);
	}

	public void OnTargetToggleValueChanged(bool isOn)
	{
		handle.position = isOn ? onPosition : offPosition;
	}
}
