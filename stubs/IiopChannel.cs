// Stand-in for IIOP.NET (Ch.Elca.Iiop.IiopClientChannel) and the CORBA naming service types
// (omg.org.CosNaming), which talk to the Shenzhen centre's CORBA server and cannot be had here.
// The channel hands each call on an "IOR:<key>" reference to the in-process servant of that key
// (hi.ShenZhenCentre.Objects); jacorb.ior beside the exe holds the naming service's reference.
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace Ch.Elca.Iiop
{
    public class IiopClientChannel : IChannelSender
    {
        public string ChannelName => "IIOPChannel";
        public int ChannelPriority => 0;

        public string Parse(string url, out string objectURI)
        {
            objectURI = url;
            return url != null && url.StartsWith("IOR:") ? url : null;
        }

        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
        {
            return Parse(url, out objectURI) == null ? null : new Sink();
        }

        private class Sink : IMessageSink
        {
            public IMessageSink NextSink => null;

            public IMessage SyncProcessMessage(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                Tuple<Type, MarshalByRefObject> servant;
                if (!hi.ShenZhenCentre.Objects.TryGetValue(call.Uri.Substring(4), out servant))
                    return new ReturnMessage(new RemotingException("CORBA OBJECT_NOT_EXIST: " + call.Uri), call);
                return RemotingServices.ExecuteMessage(servant.Item2, call);
            }

            public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
            {
                throw new NotSupportedException();
            }
        }
    }
}

namespace omg.org.CosNaming
{
    public class NameComponent
    {
        public string id, kind;

        public NameComponent(string id, string kind)
        {
            this.id = id;
            this.kind = kind;
        }
    }

    public interface NamingContext
    {
        MarshalByRefObject resolve(NameComponent[] n);
    }

    /// <summary>CosNaming::NamingContext::NotFound</summary>
    public class NotFound : Exception
    {
        public NotFound(string name) : base("CORBA NotFound: " + name) { }
    }

    /// <summary>The naming service: a name id.kind is bound to the object of that key.</summary>
    public class NamingContextServant : MarshalByRefObject, NamingContext
    {
        public MarshalByRefObject resolve(NameComponent[] n)
        {
            string key = n[0].id + "." + n[0].kind;
            Tuple<Type, MarshalByRefObject> obj;
            if (!hi.ShenZhenCentre.Objects.TryGetValue(key, out obj)) throw new NotFound(key);
            return (MarshalByRefObject)RemotingServices.Connect(obj.Item1, "IOR:" + key);
        }
    }
}
