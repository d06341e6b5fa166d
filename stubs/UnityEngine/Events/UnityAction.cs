// Stand-in for Unity's UnityEngine.Events namespace (src imports it; UnityAction is its basic callback).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
