// Stand-in for the Unity engine's UI (UnityEngine.UI), events and scene manager
// (UnityEngine.SceneManagement): they hold their values; the start (host/) reads and clicks them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> calls;
        public void AddListener(UnityAction call) => (calls ??= new List<UnityAction>()).Add(call);
        public void Invoke() { if (calls != null) foreach (UnityAction c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Here RectTransform is a plain value holder that each Graphic creates when first asked. In
    /// Unity it is the object's Transform component.
    /// </summary>
    public class RectTransform
    {
        public Vector2 sizeDelta;
        public Vector3 localPosition;
    }

    public class Graphic : Behaviour
    {
        [NonSerialized] RectTransform rect;
        public Color color = Color.white;
        public RectTransform rectTransform => rect ??= new RectTransform();
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName, buildIndex = Engine.SceneIndex };
    }
}
