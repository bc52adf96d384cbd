// Stand-ins for UnityEngine.Material and Shader (art): blank placeholders; Shader.Find gives one of that name.
namespace UnityEngine
{
    public class Shader : Object
    {
        public Shader() { }

        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material() { }

        public Material(Shader shader) { name = shader?.name; }
    }
}
