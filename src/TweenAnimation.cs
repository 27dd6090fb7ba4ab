/*
 * Drives up to five independent iTween value tweens on this object, for scale, alpha, color,
 * position and rotation, each set up by a serializable settings group. Start caches whichever
 * renderer components exist and starts a delay coroutine for each enabled group, and after its
 * delay the coroutine calls the matching loop method once. Each loop method builds an iTween
 * argument table and names itself as the completion callback, so iTween calls it again after every
 * leg, flipping direction for ping-pong. When a group's loop type is none, completion goes through
 * OnFinishEvent(int) to that group's UnityEvent instead. Apart from the cached renderers, the
 * groups share no state.
 */
using UnityEngine;
using System.Collections;
using System;

public class TweenAnimation : MonoBehaviour
{
        /// <summary>
        /// Cached in Start and null when the component is absent. The fade and color loops pick
        /// their target in the order SpriteRenderer, then CanvasRenderer, then Renderer, so these
        /// must be set before any loop runs. The coroutines started from Start guarantee that.
        /// </summary>
        SpriteRenderer mSr;
        CanvasRenderer cvr;
        Renderer rd;

        /// <summary>
        /// One settings group per animated property. Each loop method reads only its own group and
        /// writes only its own revert flag.
        /// </summary>
        public cPingPongScale m_ScaleAnimation;
        public cPingPongFade m_FadeAnimation;
        public cPingPongColor m_ColorAnimation;
        public cPingPongMove m_MoveAnimation;
        public cPingPongRotation m_RotationAnimation;

        /// <summary>
        /// Alpha settings. Min and Max are alpha values, and the default range of 0 to 1 tweens
        /// from fully transparent to fully opaque. Time is the length of one leg in seconds, so a
        /// ping-pong cycle takes twice Time. Delay is waited only once, before the first leg.
        /// ignoreScaleTime picks both the kind of delay wait and iTween's ignoretimescale flag.
        /// </summary>
        [Serializable]
        public class cPingPongFade
        {
                public bool Enable;
                /// <summary>
                /// Direction state toggled by the loop method. It is hidden in the Inspector
                /// because it changes at runtime.
                /// </summary>
                [HideInInspector]
                public bool revert = false;
                public float Min;
                public float Max = 1;
                public iTween.EaseType easeType = iTween.EaseType.linear;
                public float Time = 1;
                public float Delay;
                public bool ignoreScaleTime = true;
                public UnityEngine.Events.UnityEvent onFinishEvent;
                public iTween.LoopType loopType = iTween.LoopType.pingPong;

                public void OnFinishEvent()
                {
                        if (onFinishEvent != null)
                        {
                                onFinishEvent.Invoke();
                        }
                }
        }

        /// <summary>
        /// Scale settings, applied to localScale. The default range pulses between normal size and
        /// 10% larger on every axis.
        /// </summary>
        [Serializable]
        public class cPingPongScale
        {
                public bool Enable;
                [HideInInspector]
                public bool revert = false;
                public Vector3 Min = new Vector3(1, 1, 1);
                public Vector3 Max = new Vector3(1.1f, 1.1f, 1.1f);
                public iTween.EaseType easeType = iTween.EaseType.linear;
                public float Time = 1;
                public float Delay;
                public bool ignoreScaleTime = true;
                public UnityEngine.Events.UnityEvent onFinishEvent;
                public iTween.LoopType loopType = iTween.LoopType.pingPong;

                public void OnFinishEvent()
                {
                        if (onFinishEvent != null)
                        {
                                onFinishEvent.Invoke();
                        }
                }
        }

        /// <summary>
        /// Color settings. The whole Color is written, including alpha, so with both this group and
        /// fade enabled, both write the alpha channel.
        /// </summary>
        [Serializable]
        public class cPingPongColor
        {
                public bool Enable;
                [HideInInspector]
                public bool revert = false;
                public Color Min = Color.red;
                public Color Max = Color.green;
                public iTween.EaseType easeType = iTween.EaseType.linear;
                public float Time = 1;
                public float Delay;
                public bool ignoreScaleTime = true;
                public UnityEngine.Events.UnityEvent onFinishEvent;
                public iTween.LoopType loopType = iTween.LoopType.pingPong;

                public void OnFinishEvent()
                {
                        if (onFinishEvent != null)
                        {
                                onFinishEvent.Invoke();
                        }
                }
        }

        /// <summary>
        /// Position settings. Min and Max default to the origin, so nothing visibly moves until
        /// they are set.
        /// </summary>
        [Serializable]
        public class cPingPongMove
        {
                public bool Enable;
                [HideInInspector]
                public bool revert = false;
                public Vector3 Min = new Vector3(0, 0, 0);
                public Vector3 Max = new Vector3(0, 0, 0);
                public iTween.EaseType easeType = iTween.EaseType.linear;
                public float Time = 1;
                public float Delay;
                public bool ignoreScaleTime = true;
                public UnityEngine.Events.UnityEvent onFinishEvent;
                public iTween.LoopType loopType = iTween.LoopType.pingPong;

                public void OnFinishEvent()
                {
                        if (onFinishEvent != null)
                        {
                                onFinishEvent.Invoke();
                        }
                }
        }

        /// <summary>
        /// Rotation settings as Euler angles, interpolated component by component. For example, Min
        /// (0,0,0) to Max (0,0,90) with linear easing gives (0,0,45) halfway through.
        /// </summary>
        [Serializable]
        public class cPingPongRotation
        {
                public bool Enable;
                [HideInInspector]
                public bool revert = false;
                public Vector3 Min = new Vector3(0, 0, 0);
                public Vector3 Max = new Vector3(0, 0, 0);
                public iTween.EaseType easeType = iTween.EaseType.linear;
                public float Time = 1;
                public float Delay;
                public bool ignoreScaleTime = true;
                public UnityEngine.Events.UnityEvent onFinishEvent;
                public iTween.LoopType loopType = iTween.LoopType.pingPong;

                /// <summary>
                /// The null check leaves a missing event as a no-op. Otherwise every listener is
                /// invoked.
                /// </summary>
                public void OnFinishEvent()
                {
                        if (onFinishEvent != null)
                        {
                                onFinishEvent.Invoke();
                        }
                }
        }

        /// <summary>
        /// Called by iTween, by method name, when a non-looping tween completes. The type codes
        /// must match the oncompleteparams values set in the loop methods: 0 fade, 1 scale, 2
        /// color, 3 move, 4 rotation. Any other value does nothing.
        /// </summary>
        public void OnFinishEvent(int type)
        {
                switch (type)
                {
                        case 0:
                                m_FadeAnimation.OnFinishEvent();
                                break;
                        case 1:
                                m_ScaleAnimation.OnFinishEvent();
                                break;
                        case 2:
                                m_ColorAnimation.OnFinishEvent();
                                break;
                        case 3:
                                m_MoveAnimation.OnFinishEvent();
                                break;
                        case 4:
                                m_RotationAnimation.OnFinishEvent();
                                break;

                }
        }

        // Use this for initialization
        void Start()
        {
                mSr = GetComponent<SpriteRenderer>();
                cvr = GetComponent<CanvasRenderer>();
                if (cvr)
                {
                        // A UI element starts fully transparent whether or not fade is enabled. It
                        // stays hidden unless the fade or color tween, or other code, raises its
                        // alpha.
                        cvr.SetAlpha(0);
                }
                rd = GetComponent<Renderer>();
                // Each enabled group gets its own coroutine, so the five animations run
                // independently, each with its own delay.
                if (m_ScaleAnimation.Enable)
                {
                        StartCoroutine(StartDelayScale());
                }
                if (m_FadeAnimation.Enable)
                {
                        StartCoroutine(StartDelayFade());
                }
                if (m_ColorAnimation.Enable)
                {
                        StartCoroutine(StartDelayColor());
                }
                if (m_MoveAnimation.Enable)
                {
                        StartCoroutine(StartDelayMove());
                }
                if (m_RotationAnimation.Enable)
                {
                        StartCoroutine(StartDelayRotation());
                }
        }


        IEnumerator StartDelayScale()
        {
                // Suspends the coroutine once before the settings are read, so none of the rest
                // runs inside Start itself.
                yield return new WaitForSecondsRealtime(0);
                // With ignoreScaleTime set, the delay counts in real time and is unaffected by
                // Time.timeScale. Otherwise it is scaled, so with timeScale 0 the tween never
                // starts.
                if (m_ScaleAnimation.ignoreScaleTime)
                {
                        yield return new WaitForSecondsRealtime(m_ScaleAnimation.Delay);
                        ScaleLoop();
                }
                else
                {
                        yield return new WaitForSeconds(m_ScaleAnimation.Delay);
                        ScaleLoop();
                }
        }

        IEnumerator StartDelayFade()
        {
                yield return new WaitForSecondsRealtime(0);
                if (m_FadeAnimation.ignoreScaleTime)
                {
                        yield return new WaitForSecondsRealtime(m_FadeAnimation.Delay);
                        FadeLoop();
                }
                else
                {
                        yield return new WaitForSeconds(m_FadeAnimation.Delay);
                        FadeLoop();
                }
        }

        IEnumerator StartDelayColor()
        {
                yield return new WaitForSecondsRealtime(0);
                if (m_ColorAnimation.ignoreScaleTime)
                {
                        yield return new WaitForSecondsRealtime(m_ColorAnimation.Delay);
                        ColorLoop();
                }
                else
                {
                        yield return new WaitForSeconds(m_ColorAnimation.Delay);
                        ColorLoop();
                }
        }

        IEnumerator StartDelayMove()
        {
                yield return new WaitForSecondsRealtime(0);
                if (m_MoveAnimation.ignoreScaleTime)
                {
                        yield return new WaitForSecondsRealtime(m_MoveAnimation.Delay);
                        MoveLoop();
                }
                else
                {
                        yield return new WaitForSeconds(m_MoveAnimation.Delay);
                        MoveLoop();
                }
        }

        IEnumerator StartDelayRotation()
        {
                yield return new WaitForSecondsRealtime(0);
                if (m_RotationAnimation.ignoreScaleTime)
                {
                        yield return new WaitForSecondsRealtime(m_RotationAnimation.Delay);
                        RotationLoop();
                }
                else
                {
                        yield return new WaitForSeconds(m_RotationAnimation.Delay);
                        RotationLoop();
                }
        }

        /// <summary>
        /// Runs one leg of the scale tween and sets itself as the completion callback, which keeps
        /// the loop going. For ping-pong, revert starts false and becomes true on the first call,
        /// so leg one goes Min to Max, leg two Max to Min, and so on. For any other loop type
        /// revert is forced true, so every leg runs Min to Max and restarts from Min.
        /// </summary>
        void ScaleLoop()
        {
                if (m_ScaleAnimation.loopType == iTween.LoopType.pingPong)
                {
                        m_ScaleAnimation.revert = !m_ScaleAnimation.revert;
                }
                else
                {
                        m_ScaleAnimation.revert = true;
                }
                Hashtable h = new Hashtable();
                // revert true means forward, Min to Max; false means backward. The line below is
                // the mirror of this one, so from and to always differ unless Min equals Max.
                h.Add("from", m_ScaleAnimation.revert ? m_ScaleAnimation.Min : m_ScaleAnimation.Max);
                h.Add("to", !m_ScaleAnimation.revert ? m_ScaleAnimation.Min : m_ScaleAnimation.Max);
                h.Add("time", m_ScaleAnimation.Time);
                h.Add("easetype", m_ScaleAnimation.easeType);
                // iTween passes the interpolated value boxed as object. The cast has to match the
                // type of from and to, which here is Vector3.
                h.Add("onupdate", (Action<System.Object>)((newValue) => { transform.localScale = (Vector3)newValue; }));
                h.Add("ignoretimescale", m_ScaleAnimation.ignoreScaleTime);
                if (m_ScaleAnimation.loopType != iTween.LoopType.none)
                {
                        // iTween calls the completion callback by name on this GameObject, so
                        // renaming a loop method breaks the chain silently.
                        h.Add("oncomplete", "ScaleLoop");
                }
                else
                {
                        h.Add("oncomplete", "OnFinishEvent");
                        // Tells OnFinishEvent(int) to fire the scale group's event.
                        h.Add("oncompleteparams", 1);
                }
                iTween.ValueTo(gameObject, h);
        }

        void FadeLoop()
        {
                if (m_FadeAnimation.loopType == iTween.LoopType.pingPong)
                {
                        m_FadeAnimation.revert = !m_FadeAnimation.revert;
                }
                else
                {
                        m_FadeAnimation.revert = true;
                }
                Hashtable h = new Hashtable();
                // Here from and to are floats, so onupdate receives a float alpha.
                h.Add("from", m_FadeAnimation.revert ? m_FadeAnimation.Min : m_FadeAnimation.Max);
                h.Add("to", !m_FadeAnimation.revert ? m_FadeAnimation.Min : m_FadeAnimation.Max);
                h.Add("time", m_FadeAnimation.Time);
                h.Add("easetype", m_FadeAnimation.easeType);

                if (mSr != null)
                {
                        // RGB is captured when the leg starts, and each update writes that
                        // captured RGB with the new alpha. A color change made by other code
                        // during the leg is overwritten until the next leg recaptures it.
                        Color c = mSr.color;
                        h.Add("onupdate", (Action<System.Object>)((newValue) => { mSr.color = new Color(c.r, c.g, c.b, (float)newValue); }));
                }
                else if (cvr != null)
                {
                        // The UI path writes alpha directly, so the element's RGB is left alone.
                        h.Add("onupdate", (Action<System.Object>)((newValue) => { cvr.SetAlpha((float)newValue); }));
                }
                else if (rd != null)
                {
                        // A plain Renderer is faded through its material's color, using the same
                        // captured-RGB approach as the sprite branch.
                        Color c = rd.material.color;
                        h.Add("onupdate", (Action<System.Object>)((newValue) => { rd.material.color = new Color(c.r, c.g, c.b, (float)newValue); }));
                }
                // When none of the three components exists, no onupdate is added and the tween
                // runs without visible effect, though its callbacks still fire.
                h.Add("ignoretimescale", m_FadeAnimation.ignoreScaleTime);
                if (m_FadeAnimation.loopType != iTween.LoopType.none)
                {
                        h.Add("oncomplete", "FadeLoop");
                }
                else
                {
                        h.Add("oncomplete", "OnFinishEvent");
                        h.Add("oncompleteparams", 0);
                }
                iTween.ValueTo(gameObject, h);
        }

        /// <summary>
        /// Same direction and callback scheme as the scale loop, but it tweens a Color. With the
        /// default red to green range on a sprite, the midpoint of a linear leg is (0.5, 0.5, 0,
        /// 1).
        /// </summary>
        void ColorLoop()
        {
                if (m_ColorAnimation.loopType == iTween.LoopType.pingPong)
                {
                        m_ColorAnimation.revert = !m_ColorAnimation.revert;
                }
                else
                {
                        m_ColorAnimation.revert = true;
                }
                Hashtable h = new Hashtable();
                h.Add("from", m_ColorAnimation.revert ? m_ColorAnimation.Min : m_ColorAnimation.Max);
                h.Add("to", !m_ColorAnimation.revert ? m_ColorAnimation.Min : m_ColorAnimation.Max);
                h.Add("time", m_ColorAnimation.Time);
                h.Add("easetype", m_ColorAnimation.easeType);

                if (mSr != null)
                {
                        // Target priority matches the fade loop, so a sprite is always preferred
                        // over a generic Renderer on the same object.
                        h.Add("onupdate", (Action<System.Object>)((newValue) => { mSr.color = (Color)newValue; }));
                }
                else if (cvr != null)
                {
                        h.Add("onupdate", (Action<System.Object>)((newValue) => { cvr.SetColor((Color)newValue); }));
                }
                else if (rd != null)
                {
                        h.Add("onupdate", (Action<System.Object>)((newValue) => { rd.material.color = (Color)newValue; }));
                }
                h.Add("ignoretimescale", m_ColorAnimation.ignoreScaleTime);
                if (m_ColorAnimation.loopType != iTween.LoopType.none)
                {
                        h.Add("oncomplete", "ColorLoop");
                }
                else
                {
                        h.Add("oncomplete", "OnFinishEvent");
                        // Code 2 sends completion to the color group's event.
                        h.Add("oncompleteparams", 2);
                }
                iTween.ValueTo(gameObject, h);
        }

        /// <summary>
        /// Same direction and callback scheme as the other loops. Min and Max are absolute
        /// positions, not offsets, so the object jumps to the from value when a leg starts.
        /// </summary>
        void MoveLoop()
        {
                if (m_MoveAnimation.loopType == iTween.LoopType.pingPong)
                {
                        m_MoveAnimation.revert = !m_MoveAnimation.revert;
                }
                else
                {
                        m_MoveAnimation.revert = true;
                }
                Hashtable h = new Hashtable();
                h.Add("from", m_MoveAnimation.revert ? m_MoveAnimation.Min : m_MoveAnimation.Max);
                h.Add("to", !m_MoveAnimation.revert ? m_MoveAnimation.Min : m_MoveAnimation.Max);
                h.Add("time", m_MoveAnimation.Time);
                h.Add("easetype", m_MoveAnimation.easeType);
                // The presence of a CanvasRenderer decides the space. UI objects move through
                // RectTransform.anchoredPosition3D, relative to their anchors, while everything
                // else sets the world position, not localPosition.
                if (cvr)
                {
                        // The RectTransform is looked up on every update rather than cached, and
                        // this assumes the object has one.
                        h.Add("onupdate", (Action<System.Object>)((newValue) => { GetComponent<RectTransform>().anchoredPosition3D = (Vector3)newValue; }));
                }
                else
                {
                        h.Add("onupdate", (Action<System.Object>)((newValue) => { transform.position = (Vector3)newValue; }));
                }
                h.Add("ignoretimescale", m_MoveAnimation.ignoreScaleTime);
                if (m_MoveAnimation.loopType != iTween.LoopType.none)
                {
                        h.Add("oncomplete", "MoveLoop");
                }
                else
                {
                        h.Add("oncomplete", "OnFinishEvent");
                        // Code 3 sends completion to the move group's event.
                        h.Add("oncompleteparams", 3);
                }
                iTween.ValueTo(gameObject, h);
        }

        /// <summary>
        /// Same direction and callback scheme as the other loops.
        /// </summary>
        void RotationLoop()
        {
                if (m_RotationAnimation.loopType == iTween.LoopType.pingPong)
                {
                        m_RotationAnimation.revert = !m_RotationAnimation.revert;
                }
                else
                {
                        m_RotationAnimation.revert = true;
                }
                Hashtable h = new Hashtable();
                h.Add("from", m_RotationAnimation.revert ? m_RotationAnimation.Min : m_RotationAnimation.Max);
                h.Add("to", !m_RotationAnimation.revert ? m_RotationAnimation.Min : m_RotationAnimation.Max);
                h.Add("time", m_RotationAnimation.Time);
                h.Add("easetype", m_RotationAnimation.easeType);
                // Sets world Euler angles from a component-wise interpolation, so a leg from 0 to
                // 350 degrees passes through 175 rather than turning 10 degrees backwards.
                h.Add("onupdate", (Action<System.Object>)((newValue) => { transform.eulerAngles = (Vector3)newValue; }));
                h.Add("ignoretimescale", m_RotationAnimation.ignoreScaleTime);
                if (m_RotationAnimation.loopType != iTween.LoopType.none)
                {
                        h.Add("oncomplete", "RotationLoop");
                }
                else
                {
                        h.Add("oncomplete", "OnFinishEvent");
                        // Code 4 sends completion to the rotation group's event.
                        h.Add("oncompleteparams", 4);
                }
                iTween.ValueTo(gameObject, h);
        }


}
