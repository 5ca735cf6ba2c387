/* ############################################################ */
public class PlayerResourceGainedTutorialComponent : TutorialComponent
{
}
