// Stand-in for the Unity engine's UI, scene, event system and event namespaces (UnityEngine.dll and
// UnityEngine.UI.dll), with only the members that the game's scripts, the host and the tests use.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // Scenes are not written: loading one records and logs its name.
    public static class SceneManager
    {
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static string loaded = "";

        public static void LoadScene(string sceneName)
        {
            loaded = sceneName;
            Debug.Log("Scene " + sceneName + " loaded");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneName };
            loading.Add(op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = loaded };
        }

        // Progress rises each frame and holds at 0.9 until activation is allowed.
        internal static void Tick()
        {
            foreach (AsyncOperation op in loading.ToArray())
            {
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    op.progress = 1;
                    loading.Remove(op);
                    LoadScene(op.scene);
                }
                else
                {
                    op.progress = System.Math.Min(0.9f, op.progress + 0.1f);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
