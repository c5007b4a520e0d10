// Stand-in for Unity's UI, events, event system and web request API (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems, UnityEngine.Networking): plain state, no drawing. The web request really
// fetches its address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        float current;
        public float minValue;
        public float maxValue = 1f;

        /// <summary>Kept inside minValue..maxValue, as the slider would.</summary>
        public float value
        {
            get { return current; }
            set { current = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 normalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The object the player last pressed; the host sets it.</summary>
        public GameObject currentSelectedGameObject { get; set; }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        readonly string url;
        Dictionary<string, string> headers;

        public int timeout;
        public bool isHttpError { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url) { this.url = url; }

        /// <summary>Fetches the address (GET); the operation is done when it returns.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    if (0 < timeout)
                    {
                        client.Timeout = TimeSpan.FromSeconds(timeout);
                    }
                    HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                    headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat(response.Content.Headers))
                    {
                        headers[h.Key] = string.Join(", ", h.Value);
                    }
                    isHttpError = !response.IsSuccessStatusCode;
                    if (isHttpError)
                    {
                        error = "HTTP/1.1 " + (int)response.StatusCode;
                    }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        public Dictionary<string, string> GetResponseHeaders() { return headers; }
    }
}
