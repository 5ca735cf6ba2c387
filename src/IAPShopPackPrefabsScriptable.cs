using UnityEngine;

/// <summary>
/// A shop pack: its store package, its slot prefab per size and the pack shown instead when it can't be bought.
/// </summary>
[CreateAssetMenu(fileName = "IAPShopPack", menuName = "SportsObjects/IAPShopPack")]
public class IAPShopPackPrefabsScriptable : ScriptableObject
{
    [SerializeField] IAPPackID _iapPackID;
    [SerializeField] IAPShopPackPrefabsScriptable _backupBack;
    [SerializeField] IAPInfo _info;
    [SerializeField] IAPSlot _small;
    [SerializeField] IAPSlot _wide;
    [SerializeField] IAPSlot _tall;
    [SerializeField] IAPSlot _large;

    public IAPPackID IAPPackID { get { return _iapPackID; } }
    public IAPShopPackPrefabsScriptable BackupBack { get { return _backupBack; } }
    public IAPInfo Info { get { return _info; } }
    public IAPSlot Small { get { return _small; } }
    public IAPSlot Wide { get { return _wide; } }
    public IAPSlot Tall { get { return _tall; } }
    public IAPSlot Large { get { return _large; } }
}
