// Stand-in for Java.Net.NetworkInterface, InetAddress and Java.Util.IEnumeration (Mono.Android): the phone's addresses, over System.Net.NetworkInformation.
using System.Collections.Generic;
using System.Linq;
using Java.Util;
using NI = System.Net.NetworkInformation.NetworkInterface;

namespace Java.Util
{
    public interface IEnumeration
    {
        bool HasMoreElements { get; }
        Java.Lang.Object NextElement();
    }

    class Enumeration : Java.Lang.Object, IEnumeration
    {
        readonly Queue<Java.Lang.Object> items;
        public Enumeration(IEnumerable<Java.Lang.Object> items) { this.items = new Queue<Java.Lang.Object>(items); }
        public bool HasMoreElements => items.Count > 0;
        public Java.Lang.Object NextElement() => items.Count > 0 ? items.Dequeue() : throw new NoSuchElementException();
    }

    public class NoSuchElementException : System.Exception { }
}

namespace Java.Net
{
    public class NetworkInterface : Java.Lang.Object
    {
        readonly NI face;
        NetworkInterface(NI face) { this.face = face; }

        public static IEnumeration NetworkInterfaces => new Enumeration(NI.GetAllNetworkInterfaces().Select(f => new NetworkInterface(f)));

        public IEnumeration InetAddresses => new Enumeration(face.GetIPProperties().UnicastAddresses.Select(a => new InetAddress(a.Address)));
    }

    public class InetAddress : Java.Lang.Object
    {
        readonly System.Net.IPAddress address;
        internal InetAddress(System.Net.IPAddress address) { this.address = address; }

        public bool IsLoopbackAddress => System.Net.IPAddress.IsLoopback(address);
        public string HostAddress => address.ToString();
        public override string ToString() => "/" + HostAddress;
    }
}
