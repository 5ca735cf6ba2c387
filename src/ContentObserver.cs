/*
 * Turns content-gain events into reward dialogs. Init registers one delegate observer per event on
 * DDSportsEventManager, and each handler asks DialogManager for a newly instantiated dialog of the
 * matching type and passes it the event payload. Car, level and max-ticket events must carry a
 * boxed int; skin and upgrade events carry a string[] or int[].
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ContentObserver : SingletonBase<ContentObserver>
{
    public IEnumerator Init()
    {
        // Each AddObserver call wraps these lambdas in a new GenericObserver, so running Init
        // twice registers every handler twice and each event then opens two dialogs. The id lambda
        // only feeds the dispatcher's log text.
        DDSportsEventManager.AddObserver(() => { return "ContentObserver"; }, se => CarRecieved((int)se.EventObject), DDSportsEvents.Car_Gained);
        DDSportsEventManager.AddObserver(() => { return "ContentObserver"; }, se => LevelRecieved((int)se.EventObject), DDSportsEvents.Level_Gained);
        DDSportsEventManager.AddObserver(() => { return "ContentObserver"; }, se => MaxTicketsRecieved((int)se.EventObject), DDSportsEvents.MaxTickets_Gained);

        DDSportsEventManager.AddObserver(() => { return "ContentObserver"; }, se => CarSkinGained(se.EventObject), DDSportsEvents.Car_Skin_Gained);
        DDSportsEventManager.AddObserver(() => { return "ContentObserver"; }, se => CarOutfitGained(se.EventObject), DDSportsEvents.Car_Outfit_Gained);

        DDSportsEventManager.AddObserver(() => { return "ContentObserver"; }, se => UpgradePointGained(se.EventObject), DDSportsEvents.Upgrade_Points_Gained);

        yield return null;
    }

    void CarOutfitGained(object data)
    {
        // Needs at least two elements. A payload that is not a string[] becomes null here, and the
        // indexing then throws.
        var carOutfitData = data as string[];//0:CarID, 1: outfitName
        var carId = (CarID)System.Enum.Parse(typeof(CarID), carOutfitData[0]);
        var outfitName = carOutfitData[1];

        // Fans one outfit out to one skin dialog per SkinGroups member, passing the car as its
        // numeric string. For example, an enum with three groups yields three SkinGainedDialog
        // instances.
        foreach (SkinGroups skinGroup in System.Enum.GetValues(typeof(SkinGroups)))
        {
            CarSkinGained(new string[] { ((int)carId).ToString(), outfitName, skinGroup.ToString() });
        }
    }

    void CarSkinGained(object data)
    {
        var dialog = SingletonBase<DialogManager>.Instance.GetDialog<SkinGainedDialog>();
        dialog.Show(data as string[]);
    }

    void UpgradePointGained(object data)
    {
        var dialog = SingletonBase<DialogManager>.Instance.GetDialog<UpgradePointGainedDialog>();
        dialog.Show(data as int[]);
    }

    void CarRecieved(int carId)
    {
        var dialog = SingletonBase<DialogManager>.Instance.GetDialog<CharacterPurchasedDialog>();
        dialog.Show(carId);
    }

    void LevelRecieved(int levelId)
    {
        var dialog = SingletonBase<DialogManager>.Instance.GetDialog<LevelPurchasedDialog>();
        dialog.Show(levelId);
    }

    void MaxTicketsRecieved(int maxTicketAmount)
    {
        var dialog = SingletonBase<DialogManager>.Instance.GetDialog<MaximumTicketsPurchasedDialog>();
        dialog.Show(maxTicketAmount);
    }
}
