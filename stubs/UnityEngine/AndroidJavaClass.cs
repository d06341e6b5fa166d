// Stand-in for Unity's UnityEngine.AndroidJavaClass: the C# class with the Java class's full name, found in the loaded assemblies or in Plugins.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
