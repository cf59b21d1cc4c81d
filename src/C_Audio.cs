using UnityEngine;

/// <summary>
/// Управление звуковым фоном и звуками.
/// </summary>
public class C_Audio : MonoBehaviour
{
    /// <summary>
    /// Рабочий экземпляр.
    /// </summary>
    private static C_Audio mc_instance;

    /// <summary>
    /// Музыка меню и карты, музыка уровня, зацикленный звук и разовые звуки.
    /// </summary>
    [SerializeField] private AudioSource mc_music1, mc_music2, mc_loop, mc_sounds;

    /// <summary>
    /// Звуки по номерам, которые передают вызывающие.
    /// </summary>
    [SerializeField] private AudioClip[] mc_clips;

    /// <summary>
    /// Скорость плавного изменения громкости первой музыки, в долях за секунду.
    /// </summary>
    [SerializeField] private float mf_fadeSpeed = 2f;

    /// <summary>
    /// Громкость, к которой идёт первая музыка, и направление изменения.
    /// </summary>
    private float mf_music1Target = 1f;
    private bool mb_music1Up;

    /// <summary>
    /// Запоминает экземпляр.
    /// </summary>
    public void f_Init()
    {
        mc_instance = this;
    }

    /// <summary>
    /// Плавное изменение громкости первой музыки.
    /// </summary>
    private void Update()
    {
        float step = mf_fadeSpeed * Time.deltaTime;
        mc_music1.volume = mb_music1Up ? Mathf.Min(mc_music1.volume + step, mf_music1Target)
                                       : Mathf.Max(mc_music1.volume - step, mf_music1Target);
    }

    /// <summary>
    /// Первая музыка на полной громкости, вторая остановлена.
    /// </summary>
    public static void f_PlayMusic1()
    {
        playMusic(mc_instance.mc_music1, mc_instance.mc_music2);
        f_Music1Volume(1, false, true);
    }

    /// <summary>
    /// Вторая музыка на полной громкости, первая остановлена.
    /// </summary>
    public static void f_PlayMusic2()
    {
        playMusic(mc_instance.mc_music2, mc_instance.mc_music1);
        f_Music2Volume(1);
    }

    /// <summary>
    /// Запуск музыки, если она ещё не играет, и остановка другой.
    /// </summary>
    private static void playMusic(AudioSource _play, AudioSource _stop)
    {
        _stop.Stop();
        if (!_play.isPlaying)
        {
            _play.Play();
        }
    }

    /// <summary>
    /// Громкость первой музыки: сразу или плавно вверх (_up) или вниз до значения.
    /// </summary>
    public static void f_Music1Volume(float _volume, bool _smooth, bool _up)
    {
        mc_instance.mf_music1Target = _volume;
        mc_instance.mb_music1Up = _up;
        if (!_smooth)
        {
            mc_instance.mc_music1.volume = _volume;
        }
    }

    /// <summary>
    /// Громкость второй музыки.
    /// </summary>
    public static void f_Music2Volume(float _volume)
    {
        mc_instance.mc_music2.volume = _volume;
    }

    /// <summary>
    /// Разовый звук.
    /// </summary>
    public static void f_Play(int _index)
    {
        mc_instance.mc_sounds.PlayOneShot(mc_instance.mc_clips[_index]);
    }

    /// <summary>
    /// Зацикленный звук.
    /// </summary>
    public static void f_PlayLoop(int _index)
    {
        mc_instance.mc_loop.clip = mc_instance.mc_clips[_index];
        mc_instance.mc_loop.Play();
    }

    /// <summary>
    /// Остановка зацикленного звука.
    /// </summary>
    public static void f_StopLoop()
    {
        mc_instance.mc_loop.Stop();
    }

    /// <summary>
    /// Громкость зацикленного звука.
    /// </summary>
    public static void f_SetVolumeLoop(float _volume)
    {
        mc_instance.mc_loop.volume = _volume;
    }
}
