/*
 * Plays a pop-up animation when combat force changes, then hands the new value to the toolbar.
 * ShowAlarm destroys any running instance and loads the UI_FORCE_ALARM prefab. Its callback stores
 * the new instance in the static alarm, sets the old and new values, starts ShowEffect and raises
 * the panel to the top depth. The steps chain through Invoke and load callbacks. ShowEffect shows
 * the rolling number, Exe_1 swaps in the label and a light effect, and Exe_2 either ends the alarm
 * on a drop or flies a particle to the toolbar. On a rise, Exe_3 bursts a particle there, Exe_4
 * updates the toolbar and Exe_5 tears everything down. Each step stops once IsHide is set.
 */
using UnityEngine;

public class ForceAlarm : AppModule
{
    /// <summary>
    /// The single live alarm; ShowAlarm replaces it and HideAlarm clears it.
    /// </summary>
    private static ForceAlarm alarm;

    private int oldForce;
    private int newForce;
    private UILabel upLabel;
    private UISprite upSprite;
    private UILabel downLabel;
    private UISprite downSprite;
    private NguiParticle numberParticle;
    private NguiParticle numberLightParticle;
    private NguiParticle flyParticle;
    private NguiParticle targetParticle;

    public static void ShowAlarm(int oldForce, int newForce)
    {
        if (alarm != null)
        {
            // A running alarm is destroyed at once so that only one plays.
            UnityEngine.Object.DestroyImmediate(alarm.gameObject);
        }
        // The prefab arrives through this callback, where the new instance becomes the static
        // alarm.
        Main.Instance.StartLoad("UI_FORCE_ALARM", (GameObject go, string name) =>
        {
            alarm = (ForceAlarm)go.GetComponent<AppModule>();
            // Show comes before ShowEffect, which returns at once while IsHide is set.
            alarm.Show();
            alarm.OldForce = oldForce;
            alarm.NewForce = newForce;
            alarm.ShowEffect();

            UIPanel panel = go.GetComponent<UIPanel>();
            // The alarm is drawn above the other modules.
            panel.depth = ModuleManager.TopDepth;
        });
    }

    public static void HideAlarm()
    {
        if (alarm != null)
        {
            // Later steps in the chain see IsHide and stop, and the static reference is dropped.
            alarm.Hide();
            alarm = null;
        }
    }

    private int OldForce
    {
        set
        {
            oldForce = value;
        }
    }

    private int NewForce
    {
        set
        {
            // Both labels get the same number; the effect steps choose which one is visible.
            newForce = value;
            upLabel.text = newForce.ToString();
            downLabel.text = newForce.ToString();
        }
    }

    public void Awake()
    {
        upLabel = CommonUtil.GetComponent<UILabel>(transform, "upLabel");
        upSprite = CommonUtil.GetComponent<UISprite>(transform, "upSprite");
        downLabel = CommonUtil.GetComponent<UILabel>(transform, "downLabel");
        downSprite = CommonUtil.GetComponent<UISprite>(transform, "downSprite");
        isStopTracking = false;
    }

    public void OnDisable()
    {
        // Whenever the alarm is disabled, including when it is destroyed, the toolbar is set to
        // newForce.
        Toolbar.Instance.UpdateForce(newForce);
    }

    public void ShowEffect()
    {
        if (IsHide) return;
        // Only a strict rise takes the up path; an equal value plays the down effects.
        if (newForce > oldForce)
        {
            upLabel.gameObject.SetActive(false);
            upSprite.gameObject.SetActive(true);
            downLabel.gameObject.SetActive(false);
            downSprite.gameObject.SetActive(false);

            numberParticle = NguiParticle.GetParticle("10001173", null, (GameObject go) =>
            {
                // The particle has five digit slots named 1 to 5, and slots past the digit count
                // are hidden, so 1234 hides slot 5.
                for (int i = 1; i <= 5; i++)
                {
                    if (i > newForce.ToString().Length)
                    {
                        go.transform.Find(i.ToString()).gameObject.SetActive(false);
                    }
                }
            });
            numberParticle.transform.parent = transform;
            // Shorter numbers are shifted right: x = 30 + (5 - digits) * 35 / 2, so 4 digits gives
            // 47.5 and 5 digits gives 30.
            numberParticle.transform.localPosition = new Vector3(30 + (5 - newForce.ToString().Length) * 35 / 2.0f, -295);
            // Invoke finds the next step by method name, so the name string must match Exe_1.
            Invoke("Exe_1", 1f);
        }
        else
        {
            upLabel.gameObject.SetActive(false);
            upSprite.gameObject.SetActive(false);
            downLabel.gameObject.SetActive(false);
            downSprite.gameObject.SetActive(true);
            numberParticle = NguiParticle.GetParticle("10001189", null, (GameObject go) =>
            {
                for (int i = 1; i <= 5; i++)
                {
                    if (i > newForce.ToString().Length)
                    {
                        go.transform.Find(i.ToString()).gameObject.SetActive(false);
                    }
                }
            });
            numberParticle.transform.parent = transform;
            numberParticle.transform.localPosition = new Vector3(30 + (5 - newForce.ToString().Length) * 35 / 2.0f, -295);
            Invoke("Exe_1", 1f);
        }
    }

    private void Exe_1()
    {
        if (IsHide) return;
        // The rolling number is replaced by the static label and a light particle.
        UnityEngine.Object.DestroyImmediate(numberParticle.gameObject);
        if (newForce > oldForce)
        {
            upLabel.gameObject.SetActive(true);
            upSprite.gameObject.SetActive(true);
            downLabel.gameObject.SetActive(false);
            downSprite.gameObject.SetActive(false);
            numberLightParticle = NguiParticle.GetParticle("10001174", null, (GameObject go) =>
            {
                // If the alarm was hidden while the particle loaded, the particle is destroyed
                // instead of attached.
                if (IsHide)
                {
                    UnityEngine.Object.Destroy(go);
                    return;
                }
                numberLightParticle.transform.parent = transform;
                numberLightParticle.transform.localPosition = Vector3.zero;
            });
            Invoke("Exe_2", 1f);
        }
        else
        {
            upLabel.gameObject.SetActive(false);
            upSprite.gameObject.SetActive(false);
            downLabel.gameObject.SetActive(true);
            downSprite.gameObject.SetActive(true);
            numberLightParticle = NguiParticle.GetParticle("10001174", null, (GameObject go) =>
            {
                if (IsHide)
                {
                    UnityEngine.Object.Destroy(go);
                    return;
                }
                numberLightParticle.transform.parent = transform;
                numberLightParticle.transform.localPosition = Vector3.zero;
            });
            Invoke("Exe_2", 1f);
        }
    }

    private void Exe_2()
    {
        if (IsHide) return;
        if (newForce > oldForce)
        {
            UnityEngine.Object.DestroyImmediate(numberLightParticle.gameObject);
            // On a rise, the fly particle starts hidden at the up label. After a 0.01 timeout it
            // is shown and tweened over 0.4 seconds to the toolbar's force label, and Exe_3
            // continues from there.
            flyParticle = NguiParticle.GetParticle("10001175", null, (GameObject go) =>
            {
                if (IsHide)
                {
                    UnityEngine.Object.Destroy(go);
                    return;
                }
                go.SetActive(false);
                flyParticle.transform.parent = transform;
                flyParticle.transform.localPosition = upLabel.transform.localPosition;
                SetTimeout.Start(() =>
                {
                    go.SetActive(true);
                    TweenPosition tp = flyParticle.gameObject.AddComponent<TweenPosition>();
                    tp.from = flyParticle.transform.localPosition;
                    tp.to = Toolbar.Instance.mainHeroHead.transform.Find("topParent/zhanliLabel").localPosition;
                    tp.duration = 0.4f;
                    tp.AddOnFinished(Exe_3);
                    tp.Play(true);
                }, 0.01f, true);
            });
        }
        else
        {
            // On a drop or no change, the toolbar is updated and the alarm ends here without
            // flying.
            Toolbar.Instance.UpdateForce(newForce);
            UnityEngine.Object.DestroyImmediate(numberLightParticle.gameObject);
            UnityEngine.Object.DestroyImmediate(gameObject);
        }
    }

    private void Exe_3()
    {
        if (IsHide) return;
        UnityEngine.Object.DestroyImmediate(flyParticle.gameObject);
        targetParticle = NguiParticle.GetParticle("10001176", null, (GameObject go) =>
        {
            if (IsHide)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }
            targetParticle.transform.parent = transform;
            // The particle is placed by world position because the toolbar label sits under
            // another parent.
            targetParticle.transform.position = Toolbar.Instance.mainHeroHead.transform.Find("topParent/zhanliLabel").position;
        });
        // The toolbar updates half a second in, while the burst still plays; teardown follows at
        // one second.
        Invoke("Exe_4", 0.5f);
        Invoke("Exe_5", 1f);
    }

    private void Exe_4()
    {
        if (IsHide) return;
        Toolbar.Instance.UpdateForce(newForce);
    }

    private void Exe_5()
    {
        if (IsHide) return;
        UnityEngine.Object.DestroyImmediate(targetParticle.gameObject);
        // Destroying the alarm also triggers OnDisable, which sets the toolbar force once more.
        UnityEngine.Object.DestroyImmediate(gameObject);
    }
}
