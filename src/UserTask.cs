/*
 * Updates the progress field rate of the player's stored tasks according to each task's
 * achievement action. init runs a load pass over all tasks; driveTask adds event counts to the
 * task that matches an action type and data; isFinishedTask refreshes cup and storage values and
 * then reports whether any task is complete. checkingTask holds the per-action rules: counter
 * actions grow only on drive passes, while snapshot actions copy the current game state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Database;

public class UserTask
{
    
    public const int CREATESOLDIER=1;
    public const int BUYTRAP=2;
    public const int DONATESOLDIER=3;
    public const int CUP=4;
    public const int WIPEOUT=5;
    public const int UPBUILDING=6;
    public const int BUYBUILDING=7;
    public const int JOINUNION=8;
    public const int STORAGE=9;
    public const int WIPEBUILDING=10;

    public enum Type{
        load,
        drive,
        redrive
    }

    static Dictionary<string, int> dz;
    public UserTask ()
    {
        
    }
    
    public static void init ()
    {
        // A missing task list is replaced by an empty one, so the loop simply does nothing.
        ArrayList tasks = StorageStruct.my.tasks;
        if (tasks == null) {
            tasks = new ArrayList ();
        }
        foreach (StUserTask ust in tasks) {
            checkingTask (ust, UserTask.Type.load, 0);
        }
    }

    public static void driveTask(int taskType,string actionData,int count){
        StUserTask obj = StorageStruct.my.getStUserTaskBy (taskType, actionData);
        if (obj != null) {
            checkingTask (obj, UserTask.Type.drive, count);
        }
        // Completion is checked whether or not a task matched, and the anchor's task prompt is
        // refreshed only when some task is complete.
        bool b = isFinishedTask ();
        if (b) {
            UIPMyAnchor.self.refreshTaskPrompt (b);
        }
    }
    
    public static void checkingTask(StUserTask task,UserTask.Type type,int count){
        Achievement achievemnt = task.task();
        if (achievemnt == null) {
            return;
        }
        int actionDataId = 0;
        // STORAGE keeps a resource name such as Gold in ActionData, so it is not parsed as a
        // number; other actions parse it as an id, and empty data leaves the id at 0.
        if (achievemnt.Action != UserTask.STORAGE && achievemnt.ActionData != string.Empty)
        {
            actionDataId = int.Parse(achievemnt.ActionData);
        }
        switch (achievemnt.Action)
        {
            case CREATESOLDIER:
                // Soldier creation counts only drive events; a load pass leaves the stored rate
                // untouched.
                if(type!=UserTask.Type.drive) return;
                task.rate+=count;
                break;
            case BUYTRAP:
                // Snapshot actions overwrite rate with current state on any pass, such as the trap
                // count here or the max building level and completed building count below.
                task.rate=StorageStruct.my.trapNum(actionDataId);
                break;
            case DONATESOLDIER:
                if(type==UserTask.Type.drive){
                    task.rate+=count;
                }
                break;
            case CUP:
                if(type==UserTask.Type.redrive){
                    task.rate=StorageStruct.my.points;
                }
                break;
            case WIPEOUT:
                // Clearing an NPC stage counts as 1 once it has any stars, otherwise 0.
                task.rate=StorageStruct.my.getMyNPCStarNumById(actionDataId)>0?1:0;
                break;
            case UPBUILDING:
                task.rate=StorageStruct.my.buildingMaxLvl(actionDataId);
                break;
            case BUYBUILDING:
                task.rate=StorageStruct.my.buildingCompleteNum(actionDataId);
                break;
            case JOINUNION:
                if(StorageStruct.my.alliance.id>0){
                    task.rate=1;
                }else{
                    task.rate=0;
                }
                break;
            case STORAGE:
                if (type == UserTask.Type.redrive) {
                    // Only Gold and Elixir are read; any other name leaves rate unchanged.
                    switch (achievemnt.ActionData) {
                        case "Gold":
                            task.rate = StorageStruct.my.gold;
                            break;
                        case "Elixir":
                            task.rate = StorageStruct.my.elixir;
                            break;
                    }
                }
                break;
            case WIPEBUILDING:
                if(type==UserTask.Type.drive){
                    task.rate+=count;
                }
                break;
                
        }
    }
    
    public static bool isFinishedTask(){
        bool result = false;
        if (StorageStruct.my.tasks != null) {
            foreach (StUserTask ust in StorageStruct.my.tasks) {
                Achievement achievement = ust.task ();
                if (achievement == null) {
                    continue;
                }
                switch(achievement.Action){
                    // Cup and storage rates change outside task events, so they are refreshed here
                    // before the completion check.
                    case UserTask.CUP:
                    case UserTask.STORAGE:
                        checkingTask(ust,UserTask.Type.redrive,0);
                        break;
                }
                if (ust.isComplate ()) {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }
}
