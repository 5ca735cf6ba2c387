/// <summary>
/// A slot's place in the shop layout, as normalized (0..1) anchors.
/// </summary>
[System.Serializable]
public class AnchorPoints
{
    public float _minX;
    public float _maxX;
    public float _minY;
    public float _maxY;
}
