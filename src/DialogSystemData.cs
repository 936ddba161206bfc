/*
 * Pairs an array of dialog text records with an array of audio records for dialog playback. Each
 * audio record holds a clip, a time in seconds and a flag that lets the next line proceed, and its
 * constructors take the clip directly or load it from Resources by path.
 */
using UnityEngine;

public struct DialogData
{
    // ダイアログデータの取得に用いる
    public DialogViewer.RecordDialog[] text;
    // 音楽データの取得に用いる
    public RecordDialogAudio[] audio;

    public DialogData(DialogViewer.RecordDialog[] te, RecordDialogAudio[] au)
    {
        text = te;
        audio = au;
    }
}

public struct RecordDialogAudio
{
    // 音楽ファイル
    public AudioClip audio;
    // メモリに保持する秒数
    // 流すときにこの時間まで流れるのでSE以外は次に進む設定にしない様に
    // 関数を再生すると流れる時間だけ次の台詞を行えないように止める設定にしたので、
    // audioのnullを渡して次の再生の-2番目に置いて次の流れる時間をセットしてください
    public float time;
    // 次の再生を行える設定にします
    public bool isNotPausing;

    public RecordDialogAudio(AudioClip au, bool pau = false)
    {
        audio = au;
        // Time defaults to the full clip length, so a 3.5-second clip gives a time of 3.5.
        time = au.length;
        isNotPausing = pau;
    }

    public RecordDialogAudio(AudioClip au, float ti, bool pau = false)
    {
        audio = au;
        time = ti;
        isNotPausing = pau;
    }

    public RecordDialogAudio(string au, bool pau = false)
    {
        // リソースから引っ張り出す
        audio = Resources.Load(au) as AudioClip;
        time = audio.length;
        isNotPausing = pau;
    }

    public RecordDialogAudio(string au, float ti, bool pau = false)
    {
        // リソースから引っ張り出す
        audio = Resources.Load(au) as AudioClip;
        time = ti;
        isNotPausing = pau;
    }
}
