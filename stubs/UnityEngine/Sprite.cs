// Stand-in for Unity's Sprite (engine not here): art is not here, so a sprite is a blank named placeholder.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }

        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
    }
}
