/*
 * Pairs a follow-up effect with stat changes for Task.GetTaskResult.
 */
using UnityEngine;

public class TaskResult
{
    public TaskResultEffect Effect;
    public TaskCost StatChange;
}
