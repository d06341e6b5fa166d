/// <summary>
/// A sprite drawn as two mirrored halves, so that one half of the art covers the whole widget.
/// </summary>
public class SymmetrySprite : UISprite
{
}
