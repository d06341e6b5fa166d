// Stand-in for NGUI's UISlider: a progress bar whose value the player drags with a thumb.
public class UISlider : UIProgressBar
{
}
