/*
 * Plays looping background music on one AudioSource and sound effects on a pool of five more, all
 * on this persistent object. Clips are loaded by name from Resources/Sounds, in a folder chosen by
 * SceneType. Start creates the sources, PlayMusic, PlaySound and the button helpers use them, and
 * bofangyinxiao gates the effects.
 */
using System.Collections.Generic;
using UnityEngine;


public class musicMgr : Singleton<musicMgr>
{
    public bool bofangbeijing=true;
    public bool bofangyinxiao=true;
    //音乐播放挂件
    AudioSource _backMusicSource;
    List<AudioSource> _SoundSourcelist = new List<AudioSource>();
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this);
        if (_backMusicSource == null)
        {
            _backMusicSource = gameObject.AddComponent<AudioSource>();
            _backMusicSource.loop = true;
        }
        // Fills the effect pool to five sources. PlaySound repeats the same top-up, so the pool
        // holds five whichever of the two runs first.
        while(_SoundSourcelist.Count<5)
        {
            AudioSource _SoundSource = gameObject.AddComponent<AudioSource>();
            _SoundSourcelist.Add(_SoundSource);
        }
        
    }

    /// <summary>
    /// Turning music on restarts it with the given name from the commen folder. Turning it off
    /// stops the current source, which must already exist.
    /// </summary>
    public void setbofangbeijing(bool bofang,string musicName="")
    {
            bofangbeijing = bofang;
        if (bofang)
        {
            PlayMusic(musicName, SceneType.commen);
        }
        else {
            _backMusicSource.Stop();
        }
    }

    public void setbofangyinxiao(bool bofang)
    {
        bofangyinxiao = bofang;
    }
    /// <summary>
    /// 切换按钮声音
    /// </summary>
    /// <param name="name"></param>
    public void OnkeyUp(string name= "btn_move")
    {
        PlaySound(name, SceneType.commen);
    }
    
    public void OnBackUP(string name= "btn_back")
    {
        PlaySound(name, SceneType.commen);
    }

    public void OnClick(string name= "btn_click")
    {
        PlaySound(name, SceneType.commen);
    }
    #region 播放音乐的方法 
    /// <param name="musicPathname">音乐名称</param>
    /// <param name="type">所属分类</param>
    /// <param name="isPlay">播放还是停止</param>
    /// <param name="volume">音量</param>
    public void PlayMusic(string musicPathname, SceneType type = SceneType.commen, bool isPlay = true,float volume=1.0f)
    {
        // Stopping needs _backMusicSource to exist already; playing creates it if Start has not
        // run yet.
        if (!isPlay)
        {
            _backMusicSource.Stop();
        }
        else
        {
            if (_backMusicSource == null)
            {
                _backMusicSource = gameObject.AddComponent<AudioSource>();
                _backMusicSource.loop = true;
            }
            else
            {
                _backMusicSource.Stop();
            }
            // load returns null when the resource is missing, and then nothing is heard.
            AudioClip clip = load(musicPathname, type);
            _backMusicSource.clip = clip;
            _backMusicSource.volume = volume;
            _backMusicSource.Play();
        }
    }
   /// <param name="soundname">音效名称</param>
   /// <param name="type">分类</param>
   /// <param name="volume">大小</param>
    public void PlaySound(string soundname, SceneType type = SceneType.commen, float volume = 1.0f)
    {
        if(!bofangyinxiao)
        {
            return;
        }
        while (_SoundSourcelist.Count < 5)
        {
            AudioSource _SoundSource = gameObject.AddComponent<AudioSource>();
            _SoundSourcelist.Add(_SoundSource);
        }
        // Takes the first idle source. PlayOneShot keeps isPlaying true while it sounds, so when
        // all five are busy the effect is dropped, not queued. Example: with sources 0 to 2
        // playing, the next effect goes to source 3.
        for (int i = 0; i < _SoundSourcelist.Count; i++)
        {
            AudioSource _SoundSource = _SoundSourcelist[i];
            if (_SoundSource.isPlaying == false)
            {
                AudioClip clip = load(soundname, type);
                _SoundSource.PlayOneShot(clip, volume);
                break;
            }
        }
    }
    #endregion
    AudioClip load(string musicPathname, SceneType type)
    {
        AudioClip clip = null;
        // A SceneType with no branch leaves clip null. Example: ("btn_click", commen) loads
        // Sounds/commen/btn_click.
        if (type == SceneType.commen)
        {
            clip = Resources.Load("Sounds/commen/" + musicPathname) as AudioClip;
        }
        else if (type == SceneType.bgm)
        {
            clip = Resources.Load("Sounds/bgm/" + musicPathname) as AudioClip;
        }
        else if (type == SceneType.fight)
        {
            clip = Resources.Load("Sounds/fight/" + musicPathname) as AudioClip;
        }
        return clip;
    }

}
