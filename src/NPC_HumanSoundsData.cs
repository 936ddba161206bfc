/*
 * Loads and serves the human voice clips: CharacterConstSounds fixes the array dimensions and how
 * many variants each sound has, and NPC_HumanSoundsData fills one static four-dimensional clip
 * array from Resources in Awake. The dimensions are gender, voice, sound name and variant; GetClip
 * picks a random variant within the count for that name. CanPlayFear throttles fear sounds by
 * refusing calls during a 0.2 s window after an accepted one.
 */
using System.Collections;
using UnityEngine;

public class CharacterConstSounds
{
    /// <summary>
    /// Upper bound of the variant dimension; no entry set in countOptionsNames exceeds it.
    /// </summary>
    public const int countOptions = 2; //только простые звуки
    public const int countGenders = 2;
    public const int countVoices = 3;
    public static readonly int countNames;
    public static readonly int[] countOptionsNames; //кол-во вариантов каждого звука

    static CharacterConstSounds()
    {
        // The name dimension equals the number of NPC_HumanSoundList members; entries 0 to 7 are
        // set below, and any index past them keeps 0.
        countNames = System.Enum.GetValues(typeof (NPC_HumanSoundList)).Length;
        countOptionsNames = new int[countNames];
        countOptionsNames[0] = 1; //AccessingQuest
        countOptionsNames[1] = 2; //Hurt
        countOptionsNames[2] = 2; //ReaskImmunity
        countOptionsNames[4] = 2; //Pickclothes
        countOptionsNames[6] = 2; //Ask
        countOptionsNames[5] = 1; //Death
        countOptionsNames[7] = 1; //Threat
        countOptionsNames[3] = 1; //AccessingQuestEnd
    }
    public static int GetCountForName(int name)
    {
        // No bounds check: name must be below countNames.
        return countOptionsNames[name];
    }
}

public class NPC_HumanSoundsData : MonoBehaviour
{

    //активирование страха
    private bool nowLimitFear = false;

    //на выбог пола(2) озвучки(3) вид фразы(+- 9 вид) вариации фразы(? кол-во)
    public static AudioClip[,,,] sound = new AudioClip[CharacterConstSounds.countGenders, CharacterConstSounds.countVoices, CharacterConstSounds.countNames, CharacterConstSounds.countOptions];
    /// <summary>
    /// Refers to the last instance whose Awake ran.
    /// </summary>
    public static NPC_HumanSoundsData npc_dataSound;

    private const string path = "Sounds";
    private const string category = "Human";


    public static AudioClip GetClip(int gender, int voice, int name)
    {
        // Random.Range with int bounds excludes the maximum, so a name with 2 variants picks index
        // 0 or 1, and one with 1 always picks 0.
        return sound[gender, voice, name, UnityEngine.Random.Range(0, CharacterConstSounds.GetCountForName(name))];
    }
    
//иЕнум = жанр(мужской, женский), voice каждый voice - разный человек, ФРАЗа(ассы1, ассы2), вариация фразы.
    private void SetSound(string langPath, int countGenders, int countVoices, int countNames, int countOptions)
    {
        //все поддиректории для каждого жанра
        string[] gender = new string[countGenders];
        //все поддиректории для каждого 
        string[] voice = new string[countVoices];
        //все поддиректории для каждой фразы
        string[] names = new string[countNames];

        //Заполнение массива имен папок
        for (int i = 0; i < countGenders; i++)
        {
            // Each clip path is langPath, the gender folder, the sound name, "_var" with the
            // 1-based variant and "_voice" with the 1-based voice; for o=1 and v=2 the path ends
            // in "_var2_voice3".
            gender[i] = ((NPC_AI_MGender)i).ToString() + "/";
        }
        for (int i = 0; i < countVoices; i++)
        {
            voice[i] = "_voice" + (i + 1);
        }
        for (int i = 0; i < countNames; i++)
        {
            names[i] = ((NPC_HumanSoundList)i).ToString();
        }

        for (int g = 0; g < countGenders; g++)
        {
            for (int v = 0; v < countVoices; v++)
            {
                for (int n = 0; n < countNames; n++)
                {
                    for (int o = 0; o < countOptions; o++)
                    {
                        //Загрузка из папки Resources
                        sound[g, v, n, o] = Resources.Load(langPath + gender[g] + names[n] + "_var" + (o + 1) + voice[v]) as AudioClip;
                    }
                }
            }
        }
    }

    void Awake()
    {
        npc_dataSound = this;
        // StaticData.RUL picks the RUS or ENG folder; since sound is static, each instance's Awake
        // reloads and overwrites the shared array.
        SetSound("Sounds/" + (StaticData.RUL ? "RUS" : "ENG") + "/Human/", CharacterConstSounds.countGenders, CharacterConstSounds.countVoices, CharacterConstSounds.countNames, CharacterConstSounds.countOptions);
    }

    public bool CanPlayFear()
    {
        // The first call starts the 0.2 s coroutine and returns true; calls before it clears the
        // flag return false.
        if (!nowLimitFear)
        {
            StartCoroutine(FearLimitCounter());
            nowLimitFear = true;
            return true;
        }
        return false;
    }

    IEnumerator FearLimitCounter()
    {
        yield return new WaitForSeconds(0.2f);
        nowLimitFear = false;
    }

}
