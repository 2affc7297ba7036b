// Stand-in for Android.Runtime's JNI handle ownership (Mono.Android); no JNI here.
namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
}
