// Stand-in for the Unity engine (host of the scripts in src/): the hierarchy, with only what they call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position and parent of a GameObject; enumerating it yields its children.</summary>
    public class Transform : Component, IEnumerable
    {
        List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        internal void Detach()
        {
            children = new List<Transform>();
            parentTransform = null;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    /// <summary>The Transform of a UI object.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
