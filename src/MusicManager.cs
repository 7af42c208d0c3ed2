using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Classe responsavel por reproduzir as musicas e controle das fontes de audio
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour
{
    private float _volume = 0;  // volume da musica
    private AudioClip defaultMusic;
    private List<SoundEffect> childrenSfx;
    [SerializeField]
    private AudioClip clickSound;

    public AudioClip DefaultMusic
    {
        get
        {
            return defaultMusic;
        }
        set
        {
            defaultMusic = value;
        }
    }

    private float intervalo = 0.005F;

    /// <summary>
    /// Recurso para fazer Fade In and Fade Out, uma Source aumenta o volume quando a dominuir e necessário uma source a mais
    /// Source de usada para guardar o autio clip que estava tocando quando outro clip é chamado pro tocar
    /// </summary>
    private AudioSource sourceTemp;

    /// <summary>
    /// booleano usado para destavar FaInOut
    /// </summary>
    private bool fazerFadeInOut = false;

    /// <summary>
    /// source que está sendo deminuida
    /// </summary>
    private AudioSource SourceDiminuir;

    /// <summary>
    /// source que está sendo aumentada
    /// </summary>
    private AudioSource SourceAumentar;

    /// <summary>
    /// The second source is added here, so it exists before Start calls PlayMusicDefault. With
    /// playOnAwake off it stays silent until a clip is assigned.
    /// </summary>
    void Awake()
    {
        //criar objeto temporario para usar no fade in e out e atribui o audioSource
        sourceTemp = gameObject.AddComponent("AudioSource") as AudioSource;
        sourceTemp.playOnAwake = false;
    }

    void Start()
    {
        childrenSfx = new List<SoundEffect>();
        if (audio)
        {
            DefaultMusic = audio.clip;
        }
        PlayMusicDefault();
    }

    /// <summary>
    /// A cada intervalo faz fade in e out do musica atual pela seguinte
    /// </summary>
    void FixedUpdate()
    {
        FadeInFadeOut();
    }

    //Metodo para fazer Fade In e Out relativo porque vai tocar apenas uma musica por vez
    //aumenta um e diminui outro simultaneamente
    private void FadeInFadeOut()
    {
        if (fazerFadeInOut)
        {
            // If either source is missing, the fade is cancelled instead of stepping.
            if (SourceDiminuir != null && SourceAumentar != null)
            {
                // Each fixed step moves both volumes by intervalo. Rising from 0 to a MusicVolume
                // of 1 takes 200 steps.
                SourceDiminuir.volume -= intervalo;
                SourceAumentar.volume += intervalo;

                if (SourceDiminuir.volume < 0)
                {
                    SourceDiminuir.volume = 0;
                }

                // The fade ends only when the rising source reaches MusicVolume. The falling
                // source is then forced to zero but keeps playing.
                if (SourceAumentar.volume >= ApplicationModel.MusicVolume)
                {
                    SourceAumentar.volume = ApplicationModel.MusicVolume;
                    SourceDiminuir.volume = 0;
                    fazerFadeInOut = false;
                }
            }
            else
            {
                fazerFadeInOut = false;
            }
        }
    }
    /// <summary>
    /// Toca música Default que vem pela audio Source
    /// </summary>
    public void PlayMusicDefault()
    {
        // Starts the default clip on the main source from silence and fades out the second source.
        _volume = 1;
        audio.volume = 0;
        audio.clip = DefaultMusic;
        audio.Play();

        SourceDiminuir = sourceTemp;
        SourceAumentar = audio;
        fazerFadeInOut = true;
    }

    /// <summary>
    /// Toca o audio passado como parametro
    /// </summary>
    public void SetMusic(AudioClip clip)
    {
        SetMusic(clip, 1);
    }
    
    /// <summary>
    /// The new clip always starts silent on the second source while the main source fades out.
    /// </summary>
    private void SetMusic(AudioClip clip, float volume)
    {
        _volume = volume;
        sourceTemp.volume = 0;

        sourceTemp.clip = clip;
        sourceTemp.Play();

        SourceDiminuir = audio;
        SourceAumentar = sourceTemp;

        fazerFadeInOut = true;
    }

    public void UpdateMusicVolume()
    {
        // The music level is the global MusicVolume scaled by this track's volume, so 0.8 * 1
        // gives 0.8. It is set on the source of the current track, the one last faded in.
        SourceAumentar.volume = ApplicationModel.MusicVolume * _volume;
    }

    public void PlaySfx(AudioClip clip)
    {
        PlaySfx(clip, 1);
    }
    
    /// <summary>
    /// Metodo criado para controlar as SFX de uma forma dinamica
    /// O jogo tem varias interações e acoes durante o jogo, então é criado um Soud Efect dinamicamente e ele será reciclado
    /// Depois da execução do som
    /// </summary>
    public void PlaySfx(AudioClip clip, float volume)
    {

        // Busca no objeto de Childrens para verificar se tem um disponivel
        if ( childrenSfx != null )
        {
            // The first pooled effect that is not playing is reused. The pool grows only when
            // every effect is busy, and it never shrinks. Calls made before Start initialises the
            // list are ignored.
            var sfxObject = childrenSfx.FirstOrDefault(c => c.audio != null && !c.audio.isPlaying);
            
            // Uses Unity's object check, so destroyed components count as missing.
            if (!sfxObject)
            {
                // Se não tiver nenhum disponível cria mais um SFX
                sfxObject = new GameObject( "Sfx", typeof(SoundEffect)).GetComponent<SoundEffect>();
                childrenSfx.Add(sfxObject);
                sfxObject.transform.parent = transform;
            }

            sfxObject.gameObject.SetActive(true);
            sfxObject.Clip = clip;
            sfxObject.Volume = volume;
            sfxObject.Play();
        }
    }

    public void StopPlaySelf(AudioClip clip)
    {
        StopPlaySelf(clip, 1f);
    }
    
    public void StopPlaySelf(AudioClip clip, float volume)
    {
        // Only the first effect holding this clip is stopped. Then the clip plays again from the
        // start, possibly on that same object.
        var sfxObject = childrenSfx.FirstOrDefault(c => c.Clip == clip);
        
        if (sfxObject)
        {
            sfxObject.Stop();
        }
        
        PlaySfx(clip, volume);
    }

    /// <summary>
    /// Pausa o som de toda Source
    /// </summary>
    public void PauseAll() {
        // This pauses every source through the listener, both music and effects.
        AudioListener.pause = true;
    }

    /// <summary>
    /// despausa o som de toda a Source
    /// </summary>
    public void UnPauseAll() {
        AudioListener.pause = false;
    }

    /// <summary>
    /// Toca a musica de click, tem que ser usado em onclick do botao assim todo botao vai pelo menos emitir esse som no click
    /// </summary>
    public void Click() {
        if (clickSound)
        {
            PlaySfx(clickSound);
        }
    }
}
