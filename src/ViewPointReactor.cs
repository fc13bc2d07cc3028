/*
 * Builds its task from inspector fields when no taskID is set, and can take its completion message
 * from messageToReact.
 */
using UnityEngine;

public class ViewPointReactor : ViewPoint
{
    public string messageToReact;
    public TaskID[] requiredTasks;
    public bool hideSkinOnComplete = false;
    public bool hideItemOnComplete = false;

    protected override Task getTask()
    {
        if (taskID != TaskID.NONE)
        {
            return Task.GetTask(taskID);
        }
        // With no taskID, an ad-hoc task with id NONE carries the required tasks and hide flags
        // set in the inspector.
        return new Task()
        {
            id = TaskID.NONE,
            hide_skin_on_complete = hideSkinOnComplete,
            hide_item_incomplete = hideItemOnComplete,
            required_tasks = requiredTasks
        };
    }

    protected override void init()
    {
		// An empty messageToReact keeps whatever messageToComplete already holds.
		if (messageToReact != null && messageToReact.Length > 0) 
		{
			messageToComplete = messageToReact;
		}
    }
}
