using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class SceneNavigator : MonoBehaviour
{
    private static SceneNavigator instance;
    public string loadingScene = "SceneHopper";
    public string nextScene = string.Empty;
    public bool isLoading;

    public static SceneNavigator GetInstance()
    {
        if (!instance)
        {
            GameObject obj = new GameObject("SceneNavigator");
            instance = obj.AddComponent(typeof(SceneNavigator)) as SceneNavigator;
            UnityEngine.Object.DontDestroyOnLoad(obj);
        }
        return instance;
    }

    public virtual void loadScene(string sceneName)
    {
        loadScene(sceneName, 0f);
    }

    // hop: current scene -> loading scene -> sceneName; a second call while a hop is queued is ignored
    public virtual void loadScene(string sceneName, float delay)
    {
        if (nextScene != string.Empty)
            return;
        nextScene = sceneName;
        isLoading = true;
        if (delay > 0f)
            Invoke("goLoadingScene", delay);
        else
            goLoadingScene();
    }

    public virtual void goLoadingScene()
    {
        Application.LoadLevel(loadingScene);
    }

    // the loading scene has started (SceneHopperBegin / SceneHopperHelper): load the queued scene
    public virtual void loadingSceneComplete()
    {
        if (nextScene == string.Empty)
            return;
        string sceneName = nextScene;
        nextScene = string.Empty;
        Application.LoadLevel(sceneName);
    }

    // the new scene has loaded its resources and is ready to play (MonsterBlocks)
    public virtual void sceneLoadingComplete()
    {
        isLoading = false;
    }

    public virtual void Main()
    {
    }
}
