// Stand-in for Android.Runtime's helpers (Mono.Android): resource id updates, JavaCast and [GeneratedEnum]; no JNI here.
using System;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static class Extensions
    {
        public static T JavaCast<T>(this Java.Lang.Object instance) where T : class =>
            instance == null ? null : instance as T ?? throw new InvalidCastException(instance.GetType() + " is not " + typeof(T));
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}
