using System.Collections;
using UnityEngine;

/// <summary>
/// Шторка смены экранов.
/// </summary>
public class C_Fader : MonoBehaviour
{
    /// <summary>
    /// Рабочий экземпляр шторки.
    /// </summary>
    private static C_Fader mc_instance;

    /// <summary>
    /// Чёрный спрайт во весь экран.
    /// </summary>
    [SerializeField] private SpriteRenderer mc_shutter;

    /// <summary>
    /// Время затемнения и время просветления, с.
    /// </summary>
    [SerializeField] private float mf_fadeTime = 0.25f;

    /// <summary>
    /// Запоминает экземпляр и прячет шторку.
    /// </summary>
    public void f_Init()
    {
        mc_instance = this;
        setAlpha(0);
    }

    /// <summary>
    /// Затемнение, вызов метода _method у _target с параметром _params, просветление.
    /// </summary>
    public static void f_Start(GameObject _target, string _method, object _params)
    {
        mc_instance.StartCoroutine(mc_instance.fade(_target, _method, _params));
    }

    /// <summary>
    /// Корутина шторки.
    /// </summary>
    private IEnumerator fade(GameObject _target, string _method, object _params)
    {
        for (float t = 0; t < mf_fadeTime; t += Time.deltaTime)
        {
            setAlpha(t / mf_fadeTime);
            yield return null;
        }
        setAlpha(1);
        _target.SendMessage(_method, _params);
        for (float t = mf_fadeTime; t > 0; t -= Time.deltaTime)
        {
            setAlpha(t / mf_fadeTime);
            yield return null;
        }
        setAlpha(0);
    }

    /// <summary>
    /// Прозрачность шторки.
    /// </summary>
    private void setAlpha(float _alpha)
    {
        mc_shutter.color = new Color(0, 0, 0, _alpha);
    }
}
