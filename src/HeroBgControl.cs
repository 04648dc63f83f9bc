/*
 * Styles a background from one integer quality level, using shared bands (below 2, 2, 3, 4–5, 6–8,
 * 9 and up) to pick a tint and a tip sprite, while the label shows a step within the band. Show
 * calls all three lookups separately, so they must keep matching thresholds.
 */
using UnityEngine;

public class HeroBgControl : MonoBehaviour {
  public UILabel Lab_num;

  public UISprite Spr_bg;

  public UISprite Spr_tip;

  public void Show(int heroQuilaty) {
    Lab_num.text = GetNumStr(heroQuilaty);
    Spr_bg.color = GetPinjieColor(heroQuilaty);
    Spr_tip.spriteName = GetTipName(heroQuilaty);
  }

  private Color GetPinjieColor(int lv) {
    if (lv < 2) {
      return new Color(0.99f, 0.97f, 0.88f);
    } else if (lv < 3) {
      return new Color(1f, 0.87f, 0.22f);
    } else if (lv < 4) {
      return new Color(0.705f, 0.99f, 0.34f);
    } else if (lv < 6) {
      return new Color(0.36f, 0.815f, 1f);
    } else if (lv < 9) {
      return new Color(1f, 0.4f, 0.83f);
    } else {
      return new Color(1f, 0.52f, 0f);
    }
  }

  private string GetTipName(int lv) {
    if (lv < 2) {
      return "1111";
    }
    if (lv < 3) {
      return "1112";
    }
    if (lv < 4) {
      return "1113";
    }
    if (lv < 6) {
      return "1114";
    }
    if (lv < 9) {
      return "1115";
    }
    return "1116";
  }

  /// <summary>
  /// Within each band the first level shows nothing and each further level adds one; for example, 8
  /// is third in band 6–8, so it gives "+2", and every level of 12 or more gives "+3".
  /// </summary>
  private string GetNumStr(int lv) {
    if (lv < 2) {
      return string.Empty;
    } else if (lv < 3) {
      return string.Empty;
    } else if (lv < 4) {
      return string.Empty;
    } else if (lv < 5) {
      return string.Empty;
    } else if (lv < 6) {
      return "+1";
    } else if (lv < 7) {
      return string.Empty;
    } else if (lv < 8) {
      return "+1";
    } else if (lv < 9) {
      return "+2";
    } else if (lv < 10) {
      return string.Empty;
    } else if (lv < 11) {
      return "+1";
    } else if (lv < 12) {
      return "+2";
    } else {
      return "+3";
    }
  }
}
