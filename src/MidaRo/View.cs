using UnityEngine;
using System.Collections.Generic;

namespace MidaRo
{
    public interface IMessage
    {
        string Name { get; }
        object Body { get; }
    }

    public class Message : IMessage
    {
        public Message(string name, object body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; private set; }
        public object Body { get; private set; }
    }

    /// <summary>
    /// A MonoBehaviour that AppFacade's messages reach under the names it registers.
    /// </summary>
    public class View : MonoBehaviour
    {
        public virtual void OnMessage(IMessage message)
        {
        }

        protected void RegisterMessage(View view, List<string> messages)
        {
            foreach (string message in messages) AppFacade.Instance.RegisterView(message, view);
        }

        protected void RemoveMessage(View view, List<string> messages)
        {
            foreach (string message in messages) AppFacade.Instance.RemoveView(message, view);
        }
    }
}
