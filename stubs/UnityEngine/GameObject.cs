// Stands in for the Unity engine: game objects holding components, scripts whose methods are
// called by name, and input that the host sets each frame.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Component {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get {
                return this.gameObject.transform;
            }
        }

        public T GetComponent<T>() where T : Component {
            return this.gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component {
    }

    public class GameObject {
        private List<Component> m_components = new List<Component>();

        public Transform transform { get; private set; } = new Transform();

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            this.m_components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in this.m_components) {
                if (component is T) {
                    return (T)component;
                }
            }
            return null;
        }

        //Calls the method of that name on every component that has one, as the engine calls scripts
        public void SendMessage(string methodName) {
            foreach (Component component in this.m_components) {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) {
                    method.Invoke(component, null);
                }
            }
        }
    }

    public static class Input {
        private static Dictionary<string, float> m_axes = new Dictionary<string, float>();
        private static Dictionary<string, bool> m_buttons = new Dictionary<string, bool>();
        private static Dictionary<string, bool> m_buttonsDown = new Dictionary<string, bool>();

        public static float GetAxis(string axisName) {
            float value;
            m_axes.TryGetValue(axisName, out value);
            return value;
        }

        public static bool GetButton(string buttonName) {
            bool held;
            m_buttons.TryGetValue(buttonName, out held);
            return held;
        }

        public static bool GetButtonDown(string buttonName) {
            bool down;
            m_buttonsDown.TryGetValue(buttonName, out down);
            return down;
        }

        //Set by the host
        public static void SetAxis(string axisName, float value) {
            m_axes[axisName] = value;
        }

        //Set by the host once a frame: a button is down on the frame it is first held
        public static void SetButton(string buttonName, bool held) {
            m_buttonsDown[buttonName] = held && !GetButton(buttonName);
            m_buttons[buttonName] = held;
        }
    }
}
