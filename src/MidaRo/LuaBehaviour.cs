/*
 * Connects Unity UI events on child controls to Lua callbacks. Each Add method stores the
 * LuaFunction in a per-control dictionary keyed by the target GameObject. It then attaches a
 * listener that calls the function with the GameObject and, for toggles and sliders, the new
 * value. The matching Remove method disposes the function, drops the entry and strips that
 * component's listeners. Update drives an optional per-frame Lua function and reports Escape and
 * Home presses to Lua, and OnDestroy disposes every stored function through the four Clear
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LuaInterface;

namespace MidaRo
{
    public class LuaBehaviour : View
    {
        /// <summary>
        /// Fetched lazily on the first sounded click and reused afterwards, so the manager only has
        /// to exist by the time a button is pressed.
        /// </summary>
        private SoundManager smanager;
        /// <summary>
        /// These four maps own the LuaFunction references so they can be disposed later; a
        /// GameObject can hold at most one entry per map.
        /// </summary>
        private Dictionary<GameObject, LuaFunction> buttons = new Dictionary<GameObject, LuaFunction>();
        private Dictionary<GameObject, LuaFunction> Toggles = new Dictionary<GameObject, LuaFunction>();
        private Dictionary<GameObject, LuaFunction> Sliders = new Dictionary<GameObject, LuaFunction>();
        private string data;
        private Dictionary<GameObject, LuaFunction> longPress = new Dictionary<GameObject, LuaFunction>();

        /// <summary>
        /// Only one per-frame function is kept; AddUpdateFunc replaces any earlier one.
        /// </summary>
        private LuaFunction updateFunc = null;

        private double lastClickTime = 0;

        public LuaBehaviour()
        {

        }

        protected void Awake()
        {
        }

        protected void Start()
        {
        }

        protected void OnClick()
        {
            // The GameObject's name is passed as the call target, so renaming the object changes
            // which handler is reached.
            Util.CallMethod(name, "OnClick");
        }

        protected void OnClickEvent(GameObject go)
        {
            Util.CallMethod(name, "OnClick", go);
        }

        protected void Update()
        {
            if (updateFunc != null)
            {
                updateFunc.Call(Time.deltaTime);
            }

            // Escape reports 1 and Home reports 2 to the same global handler, letting Lua tell the
            // two keys apart; both are checked every frame, after the update function has run.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Util.CallMethod("GlobalListener", "OnApplicationExitGame", 1);
            }

            if (Input.GetKeyDown(KeyCode.Home))
            {
                Util.CallMethod("GlobalListener", "OnApplicationExitGame", 2);
            }
        }

        public void AddUpdateFunc(LuaFunction func)
        {
            updateFunc = func;
        }

        public void AddClick(GameObject go, LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            // Dictionary.Add throws ArgumentException if go is already registered, so a button
            // must go through RemoveClick before it is bound again.
            buttons.Add(go, luafunc);
            go.GetComponent<Button>().onClick.AddListener(
                delegate ()
                {
                    if (smanager == null)
                        smanager = AppFacade.Instance.GetManager<SoundManager>("SoundManager");
                    smanager.PlayEffect("keytone_mp3");
                    luafunc.Call(go);
                }
            );
        }

        public void AddClick(GameObject go, LuaFunction luafunc, bool needSound)
        {
            if (go == null || luafunc == null) return;

            // With sound requested, the call defers to the two-argument overload, which plays the
            // key tone before the callback; otherwise the listener calls Lua directly.
            if (needSound)
            {
                AddClick(go, luafunc);
                return;
            }

            buttons.Add(go, luafunc);
            go.GetComponent<Button>().onClick.AddListener(
                delegate ()
                {
                    luafunc.Call(go);
                }
            );
        }

        public void AddToggle(GameObject go, LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            Toggles.Add(go, luafunc);
            go.GetComponent<Toggle>().onValueChanged.AddListener(
                delegate (bool b)
                {
                    // The toggle's new on/off state is passed as the second argument, after the
                    // GameObject.
                    luafunc.Call(go, b);
                }
            );
        }

        public void AddSlider(GameObject go, LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            Sliders.Add(go, luafunc);
            go.GetComponent<Slider>().onValueChanged.AddListener(
                delegate (float b)
                {
                    // Same pattern as AddToggle, passing the slider's new float value instead.
                    luafunc.Call(go, b);
                }
            );
        }

        public void AddLongPress(GameObject go, LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            longPress.Add(go, luafunc);

            // go must carry a ButtonLongPress component; without one, GetComponent returns null
            // and the next line throws.
            ButtonLongPress btnLongPress = go.GetComponent<ButtonLongPress>();
            btnLongPress.onLongPress.AddListener(
                delegate ()
                {
                    luafunc.Call(go);
                });
        }

        public void RemoveLongPress(GameObject go)
        {
            if (go == null) return;
            LuaFunction lf = null;
            if (longPress.TryGetValue(go, out lf))
            {
                lf.Dispose();
                lf = null;
                longPress.Remove(go);
                // RemoveAllListeners clears every runtime listener on the event, including any
                // added outside this class, not only the one registered here.
                go.GetComponent<ButtonLongPress>().onLongPress.RemoveAllListeners();
            }
        }

        public void RemoveToggle(GameObject go)
        {
            if (go == null) return;
            LuaFunction lf = null;
            if (Toggles.TryGetValue(go, out lf))
            {
                lf.Dispose();
                lf = null;
                Toggles.Remove(go);
                go.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            }
        }


        public void RemoveSlider(GameObject go)
        {
            if (go == null) return;
            LuaFunction lf = null;
            if (Sliders.TryGetValue(go, out lf))
            {
                lf.Dispose();
                lf = null;
                Sliders.Remove(go);
                go.GetComponent<Slider>().onValueChanged.RemoveAllListeners();
            }
        }

        public void RemoveClick(GameObject go)
        {
            if (go == null) return;
            LuaFunction luafunc = null;
            if (buttons.TryGetValue(go, out luafunc))
            {
                luafunc.Dispose();
                luafunc = null;
                buttons.Remove(go);
                go.GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }

        public void ClearClick()
        {
            foreach (KeyValuePair<GameObject, LuaFunction> kv in buttons)
            {
                if (kv.Value != null)
                    kv.Value.Dispose();
            }
            buttons.Clear();
        }

        public void ClearToggle()
        {
            foreach (KeyValuePair<GameObject, LuaFunction> kv in Toggles)
            {
                kv.Value.Dispose();
            }
            Toggles.Clear();
        }

        public void ClearLongPress()
        {
            foreach (var v in longPress)
            {
                v.Value.Dispose();
            }
            longPress.Clear();


        }

        public void ClearSlider()
        {
            foreach (KeyValuePair<GameObject, LuaFunction> kv in Sliders)
            {
                kv.Value.Dispose();
            }
            Sliders.Clear();
        }

        /// <summary>
        /// Runs when Unity destroys the object; the four Clear calls release every LuaFunction held
        /// by the maps before Util.ClearMemory is called and the destruction is logged.
        /// </summary>
        public void OnDestroy()
        {
            ClearClick();
            ClearSlider();
            ClearToggle();
            ClearLongPress();
            Util.ClearMemory();
            Util.Log("~" + name + " was destroy!");
        }

    }

}
