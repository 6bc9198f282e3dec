using System.Collections.Generic;

namespace MidaRo
{
    /// <summary>
    /// The game's managers by name, and the views that each message reaches.
    /// </summary>
    public class AppFacade
    {
        private static AppFacade instance;
        private Dictionary<string, object> managers = new Dictionary<string, object>();
        private Dictionary<string, List<View>> views = new Dictionary<string, List<View>>();

        public static AppFacade Instance
        {
            get
            {
                if (instance == null) instance = new AppFacade();
                return instance;
            }
        }

        public void AddManager(string name, object manager)
        {
            managers[name] = manager;
        }

        public T GetManager<T>(string name) where T : class
        {
            object manager = null;
            managers.TryGetValue(name, out manager);
            return manager as T;
        }

        public void RegisterView(string message, View view)
        {
            if (!views.ContainsKey(message)) views.Add(message, new List<View>());
            views[message].Add(view);
        }

        public void RemoveView(string message, View view)
        {
            if (views.ContainsKey(message)) views[message].Remove(view);
        }

        public void SendMessageCommand(string message, object body)
        {
            if (!views.ContainsKey(message)) return;
            foreach (View view in views[message].ToArray()) view.OnMessage(new Message(message, body));
        }
    }
}
