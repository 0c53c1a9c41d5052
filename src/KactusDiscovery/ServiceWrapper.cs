namespace KactusDiscovery {
    using System.ServiceModel;
    
    
    /// <summary>
    /// Joins the library to its application server: Channel is a channel of type T on
    /// net.tcp://host:port/NAME, port being a TCP port and NAME the name of T without its
    /// leading I.
    /// </summary>
    public class ServiceWrapper<T> {
        public T Channel { get; private set; }

        public ServiceWrapper(string host, string port) {
            string address = "net.tcp://" + host + ":" + port + "/" + typeof(T).Name.Substring(1);
            Channel = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress(address)).CreateChannel();
        }
    }
}
