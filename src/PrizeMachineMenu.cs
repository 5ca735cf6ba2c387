/*
 * Declares an empty menu type; all its behaviour is inherited from Menu<PrizeMachineMenu>.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;
public class PrizeMachineMenu : Menu<PrizeMachineMenu> {
}
