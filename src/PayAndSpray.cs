/*
 * Runs a repaint station on a trigger zone. A ground vehicle that enters, other than police cars
 * and the tank, starts a coroutine that polls once a second until its controller reports a speed
 * of 1 or less. The coroutine then freezes the car and shows a dialog with two choices: pay 5000
 * money or watch an ad. Both choices end in AcceptRepaint, which repairs, recolors and realigns
 * the car and raises the static SprayVehicle event. The trigger callbacks, the coroutine and the
 * dialog callbacks all share the vehicle field; leaving the zone clears it and stops the
 * coroutine.
 */
using System.Collections;
using UnityEngine;

/*
 * Возможность перекрасить машину
*/

public class PayAndSpray : MonoBehaviour
{
    /// <summary>
    /// Static, so one subscriber list serves every station; it is raised with null arguments after
    /// each repaint.
    /// </summary>
    public static event System.EventHandler<System.EventArgs> SprayVehicle = delegate { };

    private bool isChecking;
    private GroundVehicle vehicle;
    private TriggerZone TZ;

    private UserMessages.UserDialogMessageParams messageInfo;

    private Vector3 pos;
    private Quaternion rotation;

    private static AudioClip repaintClip;

    private YieldInstruction yi = new WaitForSeconds(1);
    private YieldInstruction yiActive = new WaitForSeconds(2);

    private void OnDestroy()
    {
        // Reassigning the static event drops every subscriber, including those listening to other
        // stations.
        SprayVehicle = delegate { };
    }

    private void Awake()
    {
        TZ = GetComponent<TriggerZone>();
        TZ.EnterSender += StartCheckRepaint;
        TZ.Exit += ExitFromPaintSpray;

        Transform t = transform;
        // Snapshot of the zone's transform: the rotation is later given to the repainted car, and
        // the position is used as the spot for the sound.
        pos = t.position;
        rotation = t.rotation;

        if (repaintClip == null)
            repaintClip = Resources.Load("Audio/Repaint") as AudioClip;
    }

    private void Start()
    {
        // Built once and reused, with Repaint updating only isAccept. The cancel button is the
        // paid option, labelled with the same 5000 that OnMoneyPaint deducts.
        messageInfo = new UserMessages.UserDialogMessageParams()
        {
            UIParams = new UserMessages.UserMessageUIParams()
            {
                main = StaticData.RUL ? "Перекраска транспорта" : "Repaint Vehicle",
                cancel = "5000",
                accept = StaticData.RUL ? "Бесплатно" : "Free",

                acceptSprite = SpriteData.I.AdVideoWatch,
                cancelSprite = SpriteData.I.Money,
            },

            OnCancel = OnMoneyPaint,
            OnAccept = OnAdPaint,
        };
    }

    private void OnAdPaint()
    {
        // The ad result only picks the analytics text; AcceptRepaint runs right after the request,
        // outside this callback.
        AdGenerator.I.ShowAnyAD(true, 1, (bool arg) =>
        {
            if (arg)
            {
                UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Repaint " + vehicle.VehicleType + " - OnAdPaint }");
            }
            else
            {
                UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Repaint " + vehicle.VehicleType + " - NoAd }");
            }
        });
        AcceptRepaint();
    }

    private void StartCheckRepaint(GameObject sender)
    {
        vehicle = sender.GetComponent<GroundVehicle>();

        // Police vehicles and the tank are skipped. Clearing vehicle also ends any running check
        // loop.
        if (vehicle == null || vehicle.Details.Police || vehicle.ID.ID == (int)CarsKinds.Tank)
        {
            vehicle = null;
            return;
        }

        // A running loop reads the field on each pass, so a new entrant replaces the old one
        // rather than starting a second loop.
        if (!isChecking)
            StartCoroutine(RepaintChecking());
    }

    private void StopCheckRepaint()
    {
        if (isChecking)
        {
            isChecking = false;
            StopAllCoroutines();
        }
    }

    private void ExitFromPaintSpray()
    {
        isChecking = false;
        vehicle = null;
        StopAllCoroutines();
    }

    private IEnumerator RepaintChecking()
    {
        isChecking = true;

        // A speed of exactly 1 counts as stopped; clearing vehicle ends the loop without showing
        // the dialog.
        while (vehicle != null && vehicle.linkToController.GetOutput().speed > 1)
        {
            yield return yi;
        }

        if (vehicle != null)
        {
            vehicle.RB.velocity = Vector3.zero;
            vehicle.linkToController.ResetInput();
            Repaint();
        }

        isChecking = false;
    }

    private IEnumerator WaitRepaint()
    {
        yield return yiActive;
    }

    private void OnMoneyPaint()
    {
        // With 7000 money the player pays and keeps 2000; with 4999 the no-money message shows for
        // 5 seconds and nothing is repainted.
        if (PlayerController.I.ControlCurrency.Money >= 5000)
        {
            PlayerController.I.ControlCurrency.Money -= 5000;
            AcceptRepaint();
            UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Repaint " + vehicle.VehicleType + " - OnMoneyPaint }");
        }
        else
        {
            DialogViewer.I.ManualShow(new string[1] { (StaticData.RUL ? "Не хватает денег" : "No money") }, false, 5f);
            BlackScreen.Instance.Hide(0.5f, null, false);
            UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Repaint " + vehicle.VehicleType + " - NoMoney }");
        }
    }

    private void CancelRepaint()
    {
    }

    private void AcceptRepaint()
    {
        CarInputOutputData input = vehicle.linkToController.GetOutput();
        input.repairNow = true;
        vehicle.linkToController.SetInput(input);
        vehicle.LifeControl.SetDefault();
        // Only the height follows the car, so the sound plays at the zone's spot at the car's
        // level.
        pos.y = vehicle.TF.position.y;
        vehicle.TF.rotation = rotation;
        vehicle.Details.ChangeRandomColor();

        if (repaintClip != null)
            AudioController.PlaySoundAtPosition(repaintClip, pos, 1, 1f, -1f);

        BlackScreen.Instance.Hide(3, null, false);

        SprayVehicle(this, null);
    }

    private void Repaint()
    {
        messageInfo.UIParams.isAccept = Advertising.AdCernel.IsLoadedRewardedVideoOrInterstitial();
        ManagerUserMessages.SetMessage(messageInfo);
        UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Open Repaint " + vehicle.VehicleType + " }");
    }
}
