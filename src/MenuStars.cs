/// <summary>
/// Shows a quest's three time targets, optionally the player's current and best times with stars,
/// and whether an award was earned. The two string overloads look the quest up by id and pass it to
/// the full Init. The id-only overload passes nulls, which hides both result blocks and the award.
/// </summary>
public class MenuStars : Menu {
    public MenuStars() {
    }
    public void Init(RecordQuest recordQuest, StringLocalized title, StringLocalized text, RecordResult thisResult, RecordResult bestResults, RecordAward award) {
        // A null title leaves txt-title as it already is, while a null text hides txt-info.
        if (title != null) {
            this.SetText("txt-title", title.getString());
        }
        if (text != null) {
            ObjBase.SetActive(base.gameObject, "txt-info", true);
            this.SetText("txt-info", PUBLIC.formatString(text.getString(), 32));
        } else {
            ObjBase.SetActive(base.gameObject, "txt-info", false);
        }
        RedrawTimeScale(recordQuest);
        RedrawResult(thisResult, "THIS-RESULT");
        RedrawResult(bestResults, "BEST-RESULT");
        RedrawAward(award);
    }
    public void Init(string quest_id, RecordResult result, RecordAward award) {
        RecordQuest quest = Task.GetQuest(quest_id);
        StringLocalized title = quest.text_title;
        StringLocalized text = quest.text_task;
        // Best results come from the account, so the result passed in is shown beside the stored
        // best.
        RecordResult bestResults = ACCOUNT.GetResults(quest_id);
        Init(quest, title, text, result, bestResults, award);
    }
    public void Init(string quest_id) {
        RecordQuest quest = Task.GetQuest(quest_id);
        StringLocalized title = quest.text_title;
        StringLocalized text = quest.text_task;
        Init(quest, title, text, null, null, null);
    }
    private void RedrawTimeScale(RecordQuest recordQuest) {
        UnityEngine.GameObject timeScale = this.findWithNameDeep("TIME-SCALE");
        // If there is no TIME-SCALE object, the targets are skipped silently; time_cooper,
        // time_silver and time_gold each go through PUBLIC.GetTime.
        if (timeScale != null) {
            MenuClass.SetText(timeScale, "txt-time-cooper", PUBLIC.GetTime(recordQuest.time_cooper));
            MenuClass.SetText(timeScale, "txt-time-silver", PUBLIC.GetTime(recordQuest.time_silver));
            MenuClass.SetText(timeScale, "txt-time-gold", PUBLIC.GetTime(recordQuest.time_gold));
        }
    }
    private void RedrawResult(RecordResult result, string containerName) {
        UnityEngine.GameObject container = this.findWithNameDeep(containerName);
        if (container != null) {
            // A null result hides the whole container; otherwise every txt-time object under it
            // gets the formatted time.
            if (result != null) {
                UnityEngine.GameObject[] timeTexts = ObjBase.findWithNameDeepSet(container, "txt-time");
                if (timeTexts != null) {
                    for (int i = 0; i < timeTexts.Length; i++) {
                        if (result != null) {
                            timeTexts[i].SetActive(true);
                            ObjectText objectText = timeTexts[i].GetComponent<ObjectText>();
                            objectText.setTextAll(PUBLIC.GetTime(result.time));
                            objectText.redraw();
                        }
                    }
                }
                // Stars fill from the left up to result.stars: with stars = 2, star-1 and star-2
                // are full and star-3 is empty because 3 > 2. The star objects are searched for
                // in the container.
                for (int starIndex = 0; starIndex < 3; starIndex++) {
                    string starName = "star-" + (starIndex + 1).ToString();
                    SpriteTextureMap2D sprite = ObjBase.findWithNameDeep(container, starName).GetComponent<SpriteTextureMap2D>();
                    string pictureName = "star-full.png";
                    if (starIndex + 1 > result.stars) {
                        pictureName = "star-empty.png";
                    }
                    sprite.setPictureName(pictureName);
                }
            } else {
                container.SetActive(false);
            }
        }
    }
    private void RedrawAward(RecordAward award) {
        UnityEngine.GameObject awardObject = this.findWithNameDeep("AWARD");
        if (awardObject != null) {
            // Only presence matters here: the award object is shown or hidden, and nothing from
            // the award record is drawn.
            if (award != null) {
                awardObject.SetActive(true);
            } else {
                awardObject.SetActive(false);
            }
        }
    }
}
