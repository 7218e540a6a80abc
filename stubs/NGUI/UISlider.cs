// Stand-in for NGUI's UISlider (a progress bar that can be dragged; no input here).
public class UISlider : UIProgressBar
{
}
