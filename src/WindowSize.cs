/// <summary>
/// Maps the four CWindowSize values handled by the switch to pixel dimensions, for example
/// Size_1366_768 gives width 1366 and height 768. Any other value leaves both fields at 0.
/// </summary>
public class WindowSize
{
    public int width = 0;
    public int height = 0;

    public WindowSize(Constants.CWindowSize cWindowSize)
    {
        switch (cWindowSize)
        {
            case Constants.CWindowSize.Size_1280_720:
                width = 1280;
                height = 720;
                break;
            case Constants.CWindowSize.Size_1366_768:
                width = 1366;
                height = 768;
                break;
            case Constants.CWindowSize.Size_1600_900:
                width = 1600;
                height = 900;
                break;
            case Constants.CWindowSize.Size_1920_1080:
                width = 1920;
                height = 1080;
                break;
        }
    }
}
