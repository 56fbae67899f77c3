// Stand-in for FluorineFx (Flash/Flex remoting gateway for .NET), which no package registry here
// serves. It holds the attribute that marks a class as a remoting service Flex clients may call.
using System;

namespace FluorineFx
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class RemotingServiceAttribute : Attribute
    {
        public RemotingServiceAttribute()
        {
        }

        public RemotingServiceAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; set; }
    }
}
