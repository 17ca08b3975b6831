/// <summary>
/// Kind of level; the menu marks even-numbered level buttons Car and odd-numbered ones Quest.
/// </summary>
public enum QuestType
{
	Car,
	Quest
}
