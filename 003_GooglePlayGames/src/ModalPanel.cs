using UnityEngine;

/// <summary>
/// The scene's modal dialog panel, found by the scripts that use it.
/// </summary>
public class ModalPanel : MonoBehaviour
{
	private static ModalPanel modalPanel;

	public static ModalPanel Instance()
	{
		if (!modalPanel)
		{
			modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
			if (!modalPanel)
				Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
		}
		return modalPanel;
	}
}
