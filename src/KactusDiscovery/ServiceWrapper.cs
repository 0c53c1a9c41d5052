namespace KactusDiscovery {
    using System.ServiceModel;
    
    
    /// <summary>
    /// Joins the library to its application server: Channel is a channel of type T on
    /// net.tcp://valueA:valueB/NAME, valueA being the host, valueB the TCP port and NAME the
    /// name of T without its leading I.
    /// </summary>
    public class ServiceWrapper<T> {
        public T Channel { get; private set; }

        public ServiceWrapper(string valueA, string valueB) {
            string address = "net.tcp://" + valueA + ":" + valueB + "/" + typeof(T).Name.Substring(1);
            Channel = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress(address)).CreateChannel();
        }
    }
}
