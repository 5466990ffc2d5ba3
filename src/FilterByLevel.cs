/*
 * Turns the object off when the scene name contains any listed name; with no LevelController it
 * stays on.
 */
using UnityEngine;

public class FilterByLevel : MonoBehaviour 
{
	public string[] levelNames;

	private void Awake()
	{
		if (LevelController.Instance != null)
		{
			for (var i = 0;i < levelNames.Length;i++)
				if (LevelController.Instance.LevelData.SceneName.Contains(levelNames[i]))
				{
					gameObject.SetActive(false);
					return;
				}
		}
	}
}
