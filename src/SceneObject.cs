using UnityEngine;

/// <summary>
/// Names a scene for SceneManager.LoadScene; a scene sets it from the scene's name.
/// </summary>
[System.Serializable]
public class SceneObject
{
    [SerializeField]
    string sceneName;

    public static implicit operator string(SceneObject sceneObject) => sceneObject.sceneName;

    public static implicit operator SceneObject(string sceneName) => new SceneObject { sceneName = sceneName };
}
