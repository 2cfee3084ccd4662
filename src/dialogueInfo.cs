/// <summary>
/// One line of a quest dialogue, written "speakerId|side|text": the speaking NPC (or the actor's
/// tag), the side it speaks from (1 left) and the text.
/// </summary>
public class dialogueInfo
{
    public int iconID;
    public int index;
    public string textInfo = string.Empty;

    public dialogueInfo(string line)
    {
        string[] parts = line.Split('|');
        if (parts.Length >= 3)
        {
            int.TryParse(parts[0], out iconID);
            int.TryParse(parts[1], out index);
            textInfo = parts[2];
        }
        else
        {
            textInfo = line;
        }
    }
}
