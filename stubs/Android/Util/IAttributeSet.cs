// Stand-in for Android.Util.IAttributeSet (Mono.Android): the attributes of a layout element.
namespace Android.Util
{
    public interface IAttributeSet
    {
        /// <summary>The attribute's raw text (e.g. "@+id/Name"), or null; namespace is the android one or null.</summary>
        string GetAttributeValue(string namespaceUri, string name);
    }
}
