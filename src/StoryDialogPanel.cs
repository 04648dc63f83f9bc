using UnityEngine;

/// <summary>
/// Tells a story line by line: the speaker's icon and name on his side and the words. Each
/// click goes on to the next line; after the last one the dialog closes. Playing stays true
/// until then.
/// </summary>
public class StoryDialogPanel : PopUIPanel
{
    public UILabel Lab_name;
    public UILabel Lab_words;
    public UISprite Spr_left;
    public UISprite Spr_right;

    private DialogStory m_story;
    private int m_index;

    public bool Playing { get; private set; }

    public void Show(DialogStory story)
    {
        m_story = story;
        m_index = 0;
        Playing = story != null && story.Lines.Count > 0;
        if (Playing)
        {
            ShowLine();
        }
        else
        {
            Close();
        }
    }

    private void ShowLine()
    {
        var line = m_story.Lines[m_index];
        Lab_name.text = line.Speaker;
        Lab_words.text = line.Words;
        if (Spr_left != null)
        {
            Spr_left.gameObject.SetActive(line.Left);
            Spr_left.spriteName = line.Icon;
        }
        if (Spr_right != null)
        {
            Spr_right.gameObject.SetActive(!line.Left);
            Spr_right.spriteName = line.Icon;
        }
    }

    public void OnNextClick()
    {
        if (!Playing)
        {
            return;
        }
        m_index++;
        if (m_index < m_story.Lines.Count)
        {
            ShowLine();
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Skips the rest of the story.
    /// </summary>
    public void OnSkipClick()
    {
        Close();
    }

    protected override void OnClose()
    {
        Playing = false;
        base.OnClose();
    }
}
