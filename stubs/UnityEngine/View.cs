// Stands in for the Unity engine: the camera and UI text that the project names. Nothing is
// rendered.
namespace UnityEngine {
    public class Camera {
    }
}

namespace UnityEngine.UI {
    public class Text {
    }
}
