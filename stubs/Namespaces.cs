// Stands in for Unity's UnityEngine.SceneManagement and UnityEngine.Networking namespaces, which the scripts import but do not use.
namespace UnityEngine.SceneManagement { class Placeholder { } }
namespace UnityEngine.Networking { class Placeholder { } }
