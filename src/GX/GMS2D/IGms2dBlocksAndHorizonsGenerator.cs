/*
 * Declares a generator whose single method produces output under a given file name.
 */
namespace Ixritra.GX.GMS2D
{
    public interface IGms2dBlocksAndHorizonsGenerator
    {
        void Generate(string outputStringFileName);
    }
}
