// Stand-in for Unity's GUI, GUI elements, textures, camera and animation: only the members that the
// game's scripts call. Nothing is rendered: GUI draws are recorded in Engine.Draws, in screen pixels
// with GUI.matrix applied and the origin bottom-left, like a tap.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;

        public Texture(string name, int width = 0, int height = 0)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public enum ScaleMode { StretchToFill }

    public class GUIStyle
    {
        public string name;
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles;
    }

    public static class GUI
    {
        /// <summary>Reset to identity before each behaviour's OnGUI.</summary>
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) =>
            Engine.Draws.Add($"texture {image?.name ?? "(none)"} {OnScreen(position)}");

        public static void Label(Rect position, string text, GUIStyle style) =>
            Engine.Draws.Add($"label \"{text}\" {style?.name} {OnScreen(position)}");

        /// <summary>True in the frame of a tap inside it.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            var area = OnScreen(position);
            Engine.Draws.Add($"button {style?.name} {area}");
            return Engine.tapped && area.Contains(Engine.mouse);
        }

        static Rect OnScreen(Rect r)
        {
            var low = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0));
            var high = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
            return new Rect(low.x, Screen.height - high.y, high.x - low.x, high.y - low.y);
        }
    }

    public class GUITexture : Component
    {
        /// <summary>In screen pixels, origin bottom-left.</summary>
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class GUIText : Component
    {
        public string text = "";
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>World units are screen pixels.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AnimationState
    {
        public string name;
    }

    /// <summary>Its clips in the order they were added; the one last played is current until another is.</summary>
    public class Animation : Component, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        string current;

        public void AddClip(string name) => states.Add(new AnimationState { name = name });

        public bool Play(string name)
        {
            current = name;
            return true;
        }

        public void CrossFade(string name, float fadeLength) => current = name;

        public bool IsPlaying(string name) => current == name;

        public IEnumerator GetEnumerator() => states.GetEnumerator();
    }
}
