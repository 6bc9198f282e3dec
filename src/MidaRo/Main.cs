using UnityEngine;

namespace MidaRo
{
    /// <summary>
    /// The start, in the scene: creates the game's managers and the receiver of the Android side's messages.
    /// </summary>
    public class Main : MonoBehaviour
    {
        void Awake()
        {
            AppFacade.Instance.AddManager("LuaManager", gameObject.AddComponent<LuaManager>());
            AppFacade.Instance.AddManager("SoundManager", gameObject.AddComponent<SoundManager>());
            AppFacade.Instance.AddManager("GameManager", gameObject.AddComponent<GameManager>());
            gameObject.AddComponent<PayCallback>();
        }
    }
}
