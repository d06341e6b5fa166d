// Stand-in for Unity's UnityEngine.AndroidJavaRunnable: a Java Runnable; the Java side just calls it.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();
}
