/*
 * A serializable record that holds one scene name.
 */
using System;

[Serializable]
public class LevelData
{
    public string SceneName;
}
