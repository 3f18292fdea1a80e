/*
 * Blinks a game object's renderers during a period of invulnerability. setInvincibility stores the
 * target, creates two Timers (one for the whole duration and one for the blink interval) and
 * registers handlers on their timeSignal. The owner has to call update every frame: it counts down
 * delay first, then advances both timers. Each interval handler flips the renderers and arms a
 * fresh interval timer while the effect is not done; the duration handler removes both timers,
 * shows every renderer again and runs the optional callback.
 */
using UnityEngine;

public class Invincibility
{
    /// <summary>
    /// While delay is above zero, update only counts it down, e.g. 0.5 at 60 fps holds the timers
    /// back for about 30 frames.
    /// </summary>
    public float delay;
    public bool isDone;

    private GameObject _go;
    private Timer _timer;
    private Timer _intervalTimer;
    private float _duration;
    private float _interval;
    private bool _hasStarted;
    /// <summary>
    /// Current renderer state, so setRender knows which way to flip; starts true for visible
    /// meshes.
    /// </summary>
    private bool meshEnabled = true;
    private Function _function;
    private string _exclusion;

    private Color _aCol;
    private Color _bCol;

    public Invincibility()
    {
    }

    /// <summary>
    /// A null funct keeps any callback set by an earlier call.
    /// </summary>
    public void setInvincibility(GameObject go, float duration, float interval, Function funct = null, string exlusion = "")
    {
        if (funct != null)
        {
            _function = funct;
        }
        _go = go;
        _duration = duration;
        _exclusion = exlusion;
        _interval = interval;
        start();
    }

    private void start()
    {
        isDone = false;
        _hasStarted = false;
        setGeneralTimer();
        setIntervalTimer();
    }

    public void update()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
        }
        else
        {
            if (_timer != null)
            {
                _timer.update();
            }
            if (_intervalTimer !=null)
            {
                _intervalTimer.update();
            }
            setEffect();
        }
    }

    private void setEffect()
    {
        if (_hasStarted)
        {
        }
    }

    private void onIntervalEnd(object obj)
    {
        _intervalTimer.timeSignal.remove(onIntervalEnd);
        if (!isDone)
        {
            setIntervalTimer();
        }
        else
        {
            _intervalTimer.isEnabled = false;
            _intervalTimer = null;
        }
        // Flips from the tracked state: shown renderers are hidden and hidden ones are shown.
        setRender();
    }

    private void setRender()
    {
        if (meshEnabled)
        {
            setAllMesh(false);
        }
        else
        {
            setAllMesh(true);
        }


    }

    private void setAllMesh(bool val)
    {
        meshEnabled = val;
        Transform[] children = _go.GetComponentsInChildren<Transform>();
        int num = children.Length;
        for (int i = 0; i < num; i++)
        {
            // The root's own transform is included, since GetComponentsInChildren returns it too;
            // the exclusion name must match exactly.
            if (children[i].renderer != null && children[i].name != _exclusion)
            {
                children[i].renderer.enabled = val;
            }
        }
    }

    private void onInvisibilityEnd(object obj)
    {
        removeGeneralTimer();
        removeIntervalTimer();
        _hasStarted = false;
        isDone = true;
        // Leaves the object visible whatever blink phase it ended in.
        setAllMesh(true);
        if (_function != null)
        {
            _function();
        }
    }

    private void removeIntervalTimer()
    {
        if (_intervalTimer != null || _intervalTimer.timeSignal != null)
        {
            _intervalTimer.timeSignal.remove(onIntervalEnd);
        }
        _intervalTimer.isEnabled = false;
        _intervalTimer = null;
        setRender();
        meshEnabled = true;
    }

    private void removeGeneralTimer()
    {
        if (_timer != null || _timer.timeSignal != null)
        {
            _timer.timeSignal.remove(onInvisibilityEnd);
        }
        _timer.isEnabled = false;
        _timer = null;
    }

    private void setIntervalTimer()
    {
        _intervalTimer = new Timer();
        _intervalTimer.setTimer(_interval);
        _intervalTimer.isEnabled = true;
        _intervalTimer.timeSignal.add(onIntervalEnd);
    }

    private void setGeneralTimer()
    {
        _timer = new Timer();
        _timer.setTimer(_duration);
        _timer.isEnabled = true;
        _timer.timeSignal.add(onInvisibilityEnd);
    }

    public delegate void Function();
}
