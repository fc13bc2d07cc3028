/*
 * Writes the quest and task texts in Russian and in English to four UTF-8 text files under
 * XMLStoreClass.getPath() when the component starts. Each builder walks its list and appends an
 * "id:" line followed by the labelled text lines, with a blank line after each entry.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class SaveTexts : ObjBase
{

  void Start()
  {
    saveText("text-quests-ru.txt", getQuestTexts(Language.Russian));
    saveText("text-tasks-ru.txt", getTaskTexts(Language.Russian));

    saveText("text-quests-en.txt", getQuestTexts(Language.English));
    saveText("text-tasks-en.txt", getTaskTexts(Language.English));
  }

  string getStr(StringLocalized str, Language language)
  {
    if (language == Language.Russian) return str.ru;
    if (language == Language.English) return str.en;
    // Any other language yields null, which string concatenation writes as an empty value.
    return null;
  }

  string getQuestTexts(Language language)
  {
    string ret = "QuestList:\n";
    var quests = Task.GetQuestList();
    foreach (RecordQuest quest in quests)
    {
      ret += "\nid: " + quest.id;
      // Quest texts are not null-checked; only the task builder below skips missing fields.
      ret += "\ntitle: " + getStr(quest.text_title, language);
      ret += "\ntask: " + getStr(quest.text_task, language);
      ret += "\nresult: " + getStr(quest.text_result, language);
      ret += "\n";
    }
    return ret;
  }

  string getTaskTexts(Language language)
  {
    string ret = "Task Texts:\n";
    var tasks = Task.GetTaskList();
    foreach (Task task in tasks)
    {
      ret += "\nid: " + task.id;
      // A task field that is null leaves out its whole labelled line, not just the value.
      if (task.text_task != null) ret += "\ntask: " + getStr(task.text_task, language);
      if (task.text_help != null) ret += "\nhelp: " + getStr(task.text_help, language);
      if (task.text_result != null) ret += "\nresult: " + getStr(task.text_result, language);
      ret += "\n";
    }
    return ret;
  }

  void saveText(string fileName, string text)
  {
    // The path is joined by plain concatenation, so getPath must already end with a directory
    // separator.
    fileName = XMLStoreClass.getPath() + fileName;
    // WriteAllText replaces any existing file of the same name.
    System.IO.File.WriteAllText(fileName, text, Encoding.UTF8);
  }
}
