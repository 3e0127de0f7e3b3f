using UnityEngine.SceneManagement;

public static class LoadScene
{
    public static void Load(string sceneName){
        // Static events outlive the scene, so their old handlers are dropped before the next one.
        BaseCounter.ResetStaticFields();
        ComponentCounter.ResetStaticFields();

        SceneManager.LoadScene(sceneName);
    }
}
