using UnityEngine;

public class ThemedGameObjectChanger : ThemeUIChanger
{
    [SerializeField]
    private ThemeDataScriptableObject.ThemedObjects _objectType;

    private GameObject currentObject = null;
    
    /// <summary>
    /// Destroys the previous instance first, so repeated theme changes never stack copies.
    /// </summary>
    protected override void LoadUI()
    {
        //Remove the old loaded object if we've already populated.
        if (currentObject != null)
        {
            Destroy(currentObject);
        }
        
        //Grab the themed object's reference and add it to the scene
        currentObject = SingletonBase<ThemeManager>.Instance.GetThemedGameObject(_objectType);
        // A theme without this object leaves the slot empty.
        if (currentObject != null)
        {
            // Instantiates a copy under this transform; the theme's own prefab is never placed in
            // the scene.
            currentObject = Instantiate(currentObject, transform);
        }
        
    }
}
