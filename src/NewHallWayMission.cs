using System;
using UnityEngine;
using Random = UnityEngine.Random;

public enum HallwayMissionState { AVAILABLE, PROCESS, COMPLETE };
public class HallwayMission : MonoBehaviour {
    public NewCoverLine[] Lines;
    public CoverPoint StartPoint;
    public HintPanel SwipeHintPanel;
    public CoverPoint CurrentCoverPoint, PreviousCoverPoint;
    private int currentLineIndex;
    public HallwayMissionState MissionState = HallwayMissionState.AVAILABLE;
    int nums = 1;
    public event UnityEngine.Events.UnityAction MissionCompleteEvent;

    void Awake() {
        MissionState = HallwayMissionState.AVAILABLE;
    }

    public void SetStartPoint() {
        CurrentCoverPoint = StartPoint;
    }

    public CoverPoint GetStartPoint() {
        return StartPoint;
    }

    #region CHANGE_POINT
    public bool CheckParentPoint() {
        // Going back needs both the current point's permission and a recorded previous point.
        return CurrentCoverPoint && (CurrentCoverPoint.CanReturnToParentNode && PreviousCoverPoint);
    }

    public bool CheckRightNode() {
        return CurrentCoverPoint && (CurrentCoverPoint.RightNode != null && CurrentCoverPoint.RightNode.IsFreePoint);
    }

    public bool CheckLeftNode() {
        return CurrentCoverPoint && (CurrentCoverPoint.LeftNode != null && CurrentCoverPoint.LeftNode.IsFreePoint);
    }

    /// <summary>
    /// Callers must check CheckLeftNode first; a null LeftNode would leave CurrentCoverPoint null.
    /// </summary>
    public void GoLeftNode() {
        PreviousCoverPoint = CurrentCoverPoint;
        CurrentCoverPoint = CurrentCoverPoint.LeftNode;
    }

    public void GoRightNode() {
        PreviousCoverPoint = CurrentCoverPoint;
        CurrentCoverPoint = CurrentCoverPoint.RightNode;
    }

    public void GoBack() {
        CurrentCoverPoint = PreviousCoverPoint;
        // Only one step is remembered, so two GoBack calls in a row leave CurrentCoverPoint null.
        PreviousCoverPoint = null;
    }
    #endregion


    #region activateMobs
    private void SetHintMessage() {
    }

    /// <summary>
    /// Активация линий и мобов (обнуление их показателей здоровья + воскрешение). Запись на евент CheckMobsInNearPoints.
    /// Запись на евент проверки исхода работы всей линии (лишь однократная, при подключении линии) CheckNextLine(сама метода).
    /// Активируется нулевая линия.
    /// </summary>
    public void ActivateMobsAndLines() {
        nums = 3;
        for (int i = 0; i < Lines.Length; i++) {
            foreach (EnemyHallway enemy in Lines[i].EnemiesInLine) {
                if (enemy) {
                    // Health and the alive flag are set before the enemy is enabled, so RecoverAll
                    // and Ressurrection below see a living enemy.
                    enemy.selfHealther.HP = 100;
                    enemy.selfHealther.isLived = true;
                    enemy.gameObject.SetActive(true);

                    if (enemy.positionPointTemp) {
                        enemy.OnDeath += SetHintMessage;
                    }
                }
            }

            foreach (CoverPoint cp in Lines[i].LinePoints) {
                if (cp) {
                    cp.PointFreeEvent += CheckMobsInNearPoints;
                }
            }
            Lines[i].RecoverAll();
            Lines[i].LineIsFree += CheckNextLine;
        }
        currentLineIndex = 0;
        Lines[currentLineIndex].ActivateLine(true);

        MissionState = HallwayMissionState.PROCESS;
    }


    public void DeactivateMobsAndLines() {
        for (int i = 0; i < Lines.Length; i++) {
            foreach (EnemyHallway enemy in Lines[i].EnemiesInLine) {
                if (enemy) {
                    enemy.OnDeath -= SetHintMessage;
                    enemy.DisableEnemy();

                    if (enemy.positionPointTemp) {
                        enemy.positionPointTemp.DeactivateHighlight();
                    }
                }
            }

            foreach (CoverPoint cp in Lines[i].LinePoints) {
                if (cp) {
                    cp.PointFreeEvent -= CheckMobsInNearPoints;
                    cp.PointFreeEvent -= SetHintMessage;
                    cp.DeactivateHighlight();
                }
            }
            Lines[i].LineIsFree -= CheckNextLine;
        }
    }

    /// <summary>
    /// Проверка выполнения очередной линии (когда линия выполнена, по евенту которой метода подключена, здесь происходит последующая активация линии).
    /// В конце провекры последней линии - диактивация линий и соответственно передача евента об успешном выполнении всего миссии.
    /// </summary>
    private void CheckNextLine() {
        // Unsubscribing the finished line stops its later CheckLine calls from advancing the index
        // again.
        Lines[currentLineIndex].LineIsFree -= CheckNextLine;
        do {
            currentLineIndex++;
        } while (currentLineIndex < Lines.Length && Lines[currentLineIndex].isFreeLine);
        if (currentLineIndex >= Lines.Length) {
            DisableMobs();
            MissionState = HallwayMissionState.COMPLETE;
            if (MissionCompleteEvent != null) {
                MissionCompleteEvent();
            }
        }
        else {
            // ActivateLine ends with CheckLine, so a line that is already clear can call back into
            // this method at once.
            Lines[currentLineIndex].ActivateLine();
        }
    }

    /// <summary>
    /// Евент, вызываемый при изменении CoverPoint'a. Если дошли до конца линии (cp.PointFreeEvent) -> активируем мобов в специально ближайшей точке следующей линии.
    /// </summary>
    private void CheckMobsInNearPoints() {
        // When any subscribed cover point raises PointFreeEvent, living enemies of the next line
        // whose point is a neighbour of the player's point are activated early, before their line
        // is.
        if (currentLineIndex < (Lines.Length - 1)) {
            foreach (EnemyHallway enemy in Lines[currentLineIndex + 1].EnemiesInLine) {
                if (!enemy.IsDead() && enemy.positionPointTemp != null) {
                    if (enemy.positionPointTemp == (CurrentCoverPoint.LeftNode) || enemy.positionPointTemp == (CurrentCoverPoint.RightNode)) {
                        enemy.SetActive();
                    }
                }
            }
        }
    }

    #endregion

    #region DeactivateMobs
    /// <summary>
    /// Диактивация мобов (окончательное завершение миссии)
    /// </summary>
    public void DisableMobs() {
        DeactivateMobsAndLines();
    }

    #endregion
}

[Serializable]
public class NewCoverLine {
    public CoverPoint[] LinePoints;
    public EnemyHallway[] EnemiesInLine;

    public bool isFreeLine;

    public event UnityEngine.Events.UnityAction LineIsFree,
                                                SetLineAsActive;

    /// <summary>
    /// Активация полученной линии (если все мобы - живы, или принудительное воскрешение (для проигрывания звука из картриджа))
    /// </summary>
    public void ActivateLine(bool raiseDead = false) {
        for (int i = 0; i < EnemiesInLine.Length; i++) {
            if (EnemiesInLine[i]) {
                // With raiseDead, dead enemies are revived through SetActive; otherwise only
                // living ones are activated and subscribed.
                if (raiseDead || !EnemiesInLine[i].IsDead()) {
                    EnemiesInLine[i].SetActive();
                    EnemiesInLine[i].selfHealther.OnDeath += CheckLine;
                }
            }
        }

        if (SetLineAsActive != null) {
            SetLineAsActive();
        }
        // A line whose enemies all fell before it was activated is free at once.
        CheckLine(null);
    }

    public void RecoverAll() {
        for (int i = 0; i < EnemiesInLine.Length; i++) {
            if (EnemiesInLine[i] && !EnemiesInLine[i].IsDead()) {
                // Only enemies not in the DEAD state are reset and moved back to their cover
                // points.
                EnemiesInLine[i].selfHealther.Set_Health_Armor(-1, -1);
                EnemiesInLine[i].Ressurrection();
            }
        }
    }

    public void CheckLine(GameObject sender) {
        bool isFree = true;
        for (int i = 0; i < EnemiesInLine.Length; i++) {
            if (EnemiesInLine[i]) {
                if (EnemiesInLine[i].selfHealther.isLived) {
                    isFree = false;
                }
                else {
                    // Dead enemies are unsubscribed, so only living ones can trigger the next
                    // check.
                    EnemiesInLine[i].selfHealther.OnDeath -= CheckLine;
                }
            }
        }
        // The line is free when none of its enemies is alive; an empty or all-null array counts as
        // free.
        if (isFree) {
            isFreeLine = true;
            if (LineIsFree != null) {
                LineIsFree();
            }
        }
    }
}
