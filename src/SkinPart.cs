/*
 * Asset that pairs a skin-part id with the prefab used for that part.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SkinPart", menuName = "Skins/SkinPart")]
public class SkinPart : ScriptableObject 
{
    [SerializeField] private string id;

    public string Id { get { return id; } }

    [SerializeField] private GameObject skinObject;

    public GameObject SkinObject { get { return skinObject; } }
}
