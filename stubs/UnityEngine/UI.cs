// Stand-in for Unity's UI namespace (UnityEngine.UI): coloring and Scene_loader name it and use nothing of it.
namespace UnityEngine.UI
{
}
