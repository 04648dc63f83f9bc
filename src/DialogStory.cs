using System.Collections.Generic;

/// <summary>
/// A story told before or after a stage: lines said one after another, each by a speaker whose
/// icon and name show beside it.
/// </summary>
public class DialogStory
{
    public List<DialogStoryLine> Lines = new List<DialogStoryLine>();

    public class DialogStoryLine
    {
        public string Speaker;
        public string Icon;
        public string Words;
        /// <summary>
        /// True puts the speaker on the left side of the dialog.
        /// </summary>
        public bool Left = true;
    }
}
