// Stand-in for GoKit's GoEaseType: the easing curves the game names.
public enum GoEaseType
{
    Linear,
    BackOut
}
