using UnityEngine;
using System;

public class NPC_AI_Main : MonoBehaviour {

    //bool Components
    public bool AI_Created;
    
    //объект NPC
    public GameObject AI_Object;

    //bool живой ли
    [HideInInspector]
    public bool npc_Alive;

    //выбор формы объекта
    public NPC_AI_MLifeForm npc_AI_LifeForm;
    public NPC_AI_MGender npc_AI_Gender;
    public NPC_AI_MVoiceSelector npc_AI_VoiceSelect;
    //выбор работы NPC
    public NPC_AI_MOccupation npc_AI_Occupation;

    //выбор возможного поведения NPC
    public NPC_AI_MBehavior npc_AI_Behavior;

    //рандомное поведение NPC при старте выбранное ранее
    public bool npc_AI_RandomBehaviorOnStart;

    //рандомный голос NPC при старте
    public bool npc_AI_RandomVoiceOnStart;
    
    //звуки
    [HideInInspector]
    public AudioSource npc_AudioSource;

    public event Action<NPC_AI_MLifeForm, NPC_AI_MOccupation, NPC_AI_MBehavior> NPC_AI_EventSetDefault;

    private SkinnedMeshRenderer meshR;

    //--{-AI_NPC_---------------------------------------------------------------------------------------------------------}

    //Кнопка создания родных компонентов AI NPC
    public void EditorAIInit()
    {
        //если не созданы компоненты и выбраны настройки по умолчанию
        if (AI_Created == false)
        {
            // Guarded by AI_Created so a second press cannot add a second set of components.
            NPC_CreateInit();
        }
        //если созданы компоненты
        else if (AI_Created == true)
        {
            Debug.Log("Cant Create: Delete current first");
        }
       
    }

    //--{-Initilizations-}

    //выбор работы NPC
    private void NPC_CreateInit()
    {
        // Only Other and Human are handled; any other life form value creates nothing.
        switch (npc_AI_LifeForm)
        {
            case NPC_AI_MLifeForm.Other:
                Debug.Log("ERROR NOT CREATED");
                break;
            case NPC_AI_MLifeForm.Human:
                NPC_HumanInit();
                break;
        }
    }

    /// <summary>
    /// Only Townspeople adds the components and sets AI_Created to true; the other occupations
    /// add none, destroy AI_Object and leave it false, so the button can be pressed again.
    /// </summary>
    private void NPC_HumanInit()
    {
        switch (npc_AI_Occupation)
        {
            case NPC_AI_MOccupation.ItsEmpty:
                Debug.Log("ERROR NOT CREATED");
                AI_Created = false;
                // DestroyImmediate works outside play mode, where Destroy cannot be used.
                DestroyImmediate(AI_Object);
                break;
            case NPC_AI_MOccupation.Bandit:
                Debug.Log("ERROR NOT CREATED");
                DestroyImmediate(AI_Object);
                AI_Created = false;
                break;
            case NPC_AI_MOccupation.Cop:
                Debug.Log("ERROR NOT CREATED");
                DestroyImmediate(AI_Object);
                AI_Created = false;
                break;
            case NPC_AI_MOccupation.Townspeople:
                //Добавление в скипт NPC AI
                gameObject.AddComponent<NPC_HumanAI_Controller>();
                //Компонент верификации маршрута
                gameObject.AddComponent<WalkerController>();
                //Компонент озвучки NPC
                gameObject.AddComponent<CharacterSoundControl>();
                //Компонент звука
                npc_AudioSource = gameObject.AddComponent<AudioSource>();
                //Компонент дебаг
                gameObject.AddComponent<AI_Debug>();
                //Установка конфигурации для воспроизведения в NPC AudioSource
                npc_AudioSource.playOnAwake = false;
                // spatialBlend 1 makes the voice fully 3D, so it fades with distance from the
                // listener.
                npc_AudioSource.volume = 0.7f;
                npc_AudioSource.spatialBlend = 1.0f;
                gameObject.AddComponent<NPC_HumanAI_Townspeople>();
                Debug.Log("AI successfully created");
                AI_Created = true;
                break;
        }
    }

    void Start()
    {
        // Handlers attach in their OnEnable, which Unity runs before any Start, so the default
        // setup reaches every subscriber present at startup.
        NPC_AI_EventSetDefault?.Invoke(npc_AI_LifeForm, npc_AI_Occupation, npc_AI_Behavior);
    }

    void Awake()
    {
        // true includes inactive children, so the mesh is found even while hidden.
        meshR = GetComponentInChildren<SkinnedMeshRenderer>(true);
    }

    void OnEnable()
    {
        // meshR is set in Awake, which runs before OnEnable.
        if (PlayerCrosshair.Instance != null)
        {
            if (meshR != null)
            {
                PlayerCrosshair.Instance.AddMeshToList(meshR);
            }
        }
    }


}
