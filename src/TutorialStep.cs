using System;

/// <summary>
/// One step of a UI tutorial: the element to highlight and how it is animated.
/// </summary>
[Serializable]
public class TutorialStep
{
    public TutorialElement HighlightedElement;
    public AnimationsInCanvas.TypeAnimation ElementAnimationType;
}
