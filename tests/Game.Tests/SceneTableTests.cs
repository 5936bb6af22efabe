using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scene table: every scene the code loads holds its scripts, with the fields a scene sets, and they run Awake and Start.
public class SceneTableTests : GameTest
{
    public static TheoryData<string> Scenes()
    {
        var data = new TheoryData<string>();
        foreach (string scene in SceneTable.Scenes) data.Add(scene);
        return data;
    }

    [Theory]
    [MemberData(nameof(Scenes))]
    public void EverySceneBuildsItsScriptsAndTheyStart(string scene)
    {
        Start(2.5f);
        SceneManager.LoadScene(scene, LoadSceneMode.Additive);
        Player.Wait(0.1f);
        foreach (GameObject root in SceneManager.GetSceneByName(scene).GetRootGameObjects())
            foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>())
            {
                if (script.GetType().Namespace == "UnityEngine.UI") continue;
                Assert.True(script.awoken && script.started, script.GetType().Name + " did not start");
                foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (typeof(Object).IsAssignableFrom(field.FieldType) && (field.FieldType.Namespace ?? "").StartsWith("UnityEngine"))
                        Assert.False(field.GetValue(script) == null, script.GetType().Name + "." + field.Name + " is not set");
            }
    }
}
