// Stand-in for UnityEngine.Font (art): a blank placeholder that holds its name.
namespace UnityEngine
{
    public class Font : Object
    {
        public Font() { }
    }
}
