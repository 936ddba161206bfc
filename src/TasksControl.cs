/*
 * Builds a random list of task cards at start and lets the player filter them by completion and
 * order them by ID. The filter cycles ACTIVE, COMPLETE, ALL; each view method toggles card
 * visibility, sets the count text and the scroll content width, then ViewCurrentOrder lays out
 * only the visible cards left to right. Ordering re-sorts taskViews itself, so later layouts keep
 * that order. Labels come from the Russian or English arrays depending on StaticData.RUL.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TasksControl : MonoBehaviour {

    [Header("UI:")]
    public Text ChangeModeButtonText;
    public Text TasksNumberText;
    public Text TasksModeText;
    public Text ButtonOrderText;
    public RectTransform ButtonOrderTransform;
    #region #МОДЕЛЬ#
    enum SortMode { ACTIVE = 0, COMPLETE = 1, ALL = 2 }
    enum OrderMode { ASC = 0, DESC = 1 }
    enum QuestType { KILLER = 0, HIJACK = 1, MADNESS = 2, BOMBER = 3 }
    private SortMode Mode = SortMode.ACTIVE;
    private OrderMode Order = OrderMode.ASC;
    /// <summary>
    /// Indexed by currentMode, so their order must match SortMode's values.
    /// </summary>
    private string[] enModes = { "ACTIVE", "COMPLETE", "ALL" };
    private string[] ruModes = { "АКТИВНЫЕ", "ЗАВЕРШЕННЫЕ", "ВСЕ" };
    /// <summary>
    /// Indexed by (int)Order, matching OrderMode's values.
    /// </summary>
    private string[] enOrder = { "ASCENDING", "DESCENDING" };
    private string[] ruOrder = { "ПО ВОЗРАСТАНИЮ", "ПО УБЫВАНИЮ" };
    private int currentMode = 0;
    private int modeLength;
    #endregion

    public List<TasksView> taskViews;
    public List<TasksModel> taskModels;

    [Header("Test:")]
    public RectTransform ContentTransform;
    public GameObject ViewPrefab;
    public Sprite[] QuestIcons;
    public Sprite DefaultQuestIcon;
    public Dropdown CategoriesDropdown;

    float step = 320f;


    private void Awake () {
        // Counts SortMode members (3) so the mode cycle wraps without a hard-coded limit.
        modeLength = System.Enum.GetValues(typeof(SortMode)).Length;
        GenerateData();
        CheckNextMode();
        ViewCurrentMode();
	}

    private void OnEnable() {
        SetCurrentModeText();
        SetOrderText();
    }

    private void OnDisable() {
    }

    public void ChangeSortMode() {
        currentMode++;
        if (currentMode >= modeLength) {
            currentMode = 0;
        }
        Mode = (SortMode)currentMode;
        ViewCurrentMode();
        SetCurrentModeText();
        CheckNextMode();
    }

    private void SetCurrentModeText() {
        TasksModeText.text = StaticData.RUL ? ruModes[currentMode] : enModes[currentMode];
    }

    private void ViewCurrentMode() {
        switch (Mode) {
            case SortMode.ACTIVE:
                ViewActiveQuests();
                break;
            case SortMode.ALL:
                ViewAllQuests();
                break;
            case SortMode.COMPLETE:
                ViewCompletedQuests();
                break;
        }

        ViewCurrentOrder();
    }

    /// <summary>
    /// Labels the change button with the mode a click would switch to: from COMPLETE (1) the next
    /// is ALL (2), and from ALL it wraps to ACTIVE.
    /// </summary>
    private void CheckNextMode() {
        int nextMode = currentMode + 1;
        if(nextMode >= modeLength) {
            nextMode = 0;
        }
        ChangeModeButtonText.text = StaticData.RUL ? ruModes[nextMode] : enModes[nextMode];
    }

    private void ViewActiveQuests() {
        int number = 0;
        foreach(TasksView view in taskViews) {
            if (!view.model.isComplete) number++;
            view.SetActive(!view.model.isComplete);
        }
        SetContentWidth(number);
        TasksNumberText.text = number.ToString();
    }

    private void ViewCompletedQuests() {
        int number = 0;
        foreach (TasksView view in taskViews) {
            if (view.model.isComplete) number++;
            view.SetActive(view.model.isComplete);
        }

        SetContentWidth(number);
        TasksNumberText.text = number.ToString();
    }

    private void ViewAllQuests() {
        foreach (TasksView view in taskViews) {
            view.SetActive(true);
        }

        int count = taskViews.Count;
        SetContentWidth(count);
        TasksNumberText.text = count.ToString();
    }

    public void ChangeOrderMode() {
        Order = Order == OrderMode.ASC ? OrderMode.DESC: OrderMode.ASC;
        // The arrow graphic flips to show the new direction.
        ButtonOrderTransform.Rotate(0, 0, 180);
        SetOrderText();
        // Sorting replaces the list; hidden cards are sorted too, so they fall into place when a
        // filter shows them.
        ChangeOrder();
        ViewCurrentOrder();
    }

    private void ChangeOrder() {
        if(Order == OrderMode.ASC) {
            taskViews = taskViews.OrderBy(x => x.model.ID).ToList();
        }else if(Order == OrderMode.DESC) {
            taskViews = taskViews.OrderByDescending(x => x.model.ID).ToList();
        }
    }

    /// <summary>
    /// Positions visible cards in sequence, skipping hidden ones: card n sits at (n + 0.5) × 320 +
    /// 10, so the first three land at 170, 490 and 810.
    /// </summary>
    private void ViewCurrentOrder() {
        int counter = 0;
        foreach (TasksView view in taskViews) {
            if (view.gameObject.activeSelf) {
                view.SetPosition((counter + 0.5f) * step + 10f);
                counter++;
            }
        }
    }

    private void SetOrderText() {
        ButtonOrderText.text = StaticData.RUL ? ruOrder[(int)Order] : enOrder[(int)Order];
    }

    private void SetContentWidth(int nums) {
        // 320 per task, so five tasks give a width of 1600.
        ContentTransform.sizeDelta = new Vector2(step * nums, ContentTransform.sizeDelta.y);
    }

    /// <summary>
    /// Makes 5 to 9 tasks (Unity's integer Random.Range excludes the maximum), with IDs from 1,
    /// rewards of 100 to 499 and types 0 to 4.
    /// </summary>
    private void GenerateData() {
        taskViews = new List<TasksView>();
        taskModels = new List<TasksModel>();

        int nums = Random.Range(5, 10);
        int completeNums = 0;
        SetContentWidth(nums);

        for (int i = 0; i < nums; i++) {
            GameObject go = Instantiate(ViewPrefab);
            TasksView view = go.GetComponent<TasksView>();
            TasksModel model = new TasksModel();
            model.ID = i+1;
            model.Description = "Task " + model.ID;
            model.isComplete = Random.Range(0, 100) % 2 == 0;

            // A coin-flip completion is kept only while completeNums is at most nums / 2, so with
            // 7 tasks at most 4 end up complete; the rest are forced active.
            if (model.isComplete && completeNums <= nums / 2) {
                completeNums++;
            } else {
                model.isComplete = false;
            }

            model.Reward = Random.Range(100, 500);
            model.Type = Random.Range(0, 5);
            taskModels.Add(model);
            view.SetModel(model);
            // Types without a matching icon in QuestIcons fall back to DefaultQuestIcon.
            if (model.Type >= QuestIcons.Length) {
                view.TaskIcon.sprite = DefaultQuestIcon;
            } else {
                view.TaskIcon.sprite = QuestIcons[model.Type];
            }
            view.transform.SetParent(ContentTransform);
            // The first slot uses the same horizontal spacing as ViewCurrentOrder and sits at half
            // the content height plus 10.
            view.SetPosition(new Vector2((i + 0.5f) * step + 10f, ( ContentTransform.sizeDelta.y) * 0.5f + 10f));
            view.transform.localScale = Vector3.one;
            view.gameObject.SetActive(true);

            taskViews.Add(view);
        }
    }


}
