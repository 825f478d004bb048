/*
 * Holds game configuration tables as arrays of JsonData rows and answers lookups against them:
 * global integer settings, weighted random brick choice, reward bricks, tutorial bricks, milestone
 * distances, hero meter targets and session counts. The arrays are public and are never assigned
 * here, so they must be filled before any method runs. Several lookups scan rows in array order
 * and keep the last one whose threshold is at or below the given level, so with ascending rows
 * they yield the highest tier reached. RandomBrick shares counters with GetTutorialBrick, so its
 * calls advance the tutorial sequence.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using strange.extensions.context.api;
using Fabric.Crashlytics;
using UnityEngine.SocialPlatforms.Impl;

public class ConfigService
{
    public const string CONFIG_PATH = "config/";

    public JsonData[] bricks, global, milestones, herolevel, tutorial, sessions;
    public static float CHARACTER_OFFSET = 3.0f;
    /// <summary>
    /// Index of the next tutorial row; it only grows, so each row is handed out once per
    /// ConfigService instance.
    /// </summary>
    int tutorialBrickId;
    /// <summary>
    /// Counts RandomBrick calls made in the first rhino session at brick level 1.
    /// </summary>
    int tresorSpawned;
    /// <summary>
    /// -1 means not yet computed; GetNewRewardBrick fills it lazily from the highest reward_at
    /// value.
    /// </summary>
    int maxRewardLevel = -1;

    public ConfigService()
    {
    }

    /// <summary>
    /// Linear search by id returning the first match's value, or 0 when nothing matches, so a
    /// missing setting and a setting of 0 look the same.
    /// </summary>
    public int GlobalSetting(string id)
    {
        for (int i = 0; i < global.Length; i++)
        {
            JsonData g = global[i];
            if ((string)g["id"] == id)
            {
                return (int)g["value"];
            }
        }

        return 0;
    }

    /// <summary>
    /// Special first-session cases may return first; otherwise a weighted draw runs over bricks
    /// unlocked at or below brickLevel, not marked -1, and present in lowercase in
    /// userState.availableBricks.
    /// </summary>
    public string RandomBrick(int brickLevel, UserState userState)
    {		
        // The treasure comes only on the call that makes the counter exactly 8; the next call
        // raises it to 9, after which this branch no longer runs.
        if (userState.isFirstSessionRhino && brickLevel == 1 && tresorSpawned <= 8)
        {
            tresorSpawned++;
            if (tresorSpawned == 8)
            {
                return "3x3_tresor_rabbit";
            }

        }

        if (userState.isFirstSessionLottery)
        {
            // If the first id contains "tutorial" but the gameplay tutorial is done, that row is
            // skipped by taking the next; only one row is skipped.
            string brickId = GetTutorialBrick();
            if (!userState.isFirstSessionGamePlay && brickId.Contains("tutorial"))
            {
                brickId = GetTutorialBrick();
            }

            // An empty id means the tutorial rows are used up, so the weighted draw below takes
            // over.
            if (brickId != string.Empty)
            {
                return brickId;
            }
        }
				

        // Both loops use the same filter so the total matches the bands walked in the second loop.
        int probabilitySum = 0;
        for (int i = 0; i < bricks.Length; i++)
        {
            JsonData b = bricks [i];
            int unlocked = (int)b ["unlock_level"];

            if (unlocked <= brickLevel && unlocked != -1 && userState.availableBricks.Contains(((string)b["id"]).ToLower()))
            {
                probabilitySum += (int)b ["probability"];
            }
        }

        // Example: eligible weights 5 and 3 give a sum of 8; rnd 0–4 picks the first brick and 5–7
        // the second.
        int rnd = UnityEngine.Random.Range(0, probabilitySum);

        int probability = 0;
        for (int i = 0; i < bricks.Length; i++)
        {
            JsonData b = bricks [i];
            int unlocked = (int)b ["unlock_level"];
            if (unlocked <= brickLevel && unlocked != -1 && userState.availableBricks.Contains(((string)b["id"]).ToLower()))
            {
                probability += (int)b ["probability"];
                if (probability > rnd)
                {
                    return (string)b ["id"];
                }
            }
        }
        // Reached when no eligible brick has positive weight, so callers can receive null.
        return null;
    }

    /// <summary>
    /// Tries reward levels upward from 1 and returns a random id from the first level with any
    /// brick the user lacks; string.Empty when none does within maxRewardLevel tries.
    /// </summary>
    public string GetNewRewardBrick(List<string> userBricks)
    {
        string newReward = string.Empty;
        if (maxRewardLevel == -1)
        {
            CalculateMaxRewardLevel();
        }
        List<string> rewards;
        int rewardLevel = 1;
        for (int i = 0; i < maxRewardLevel; i++)
        {
            rewards = GetBrickRewards(rewardLevel, userBricks);
            if (rewards.Count == 0)
            {
                rewardLevel++;
                continue;
            }
            newReward = rewards[UnityEngine.Random.Range(0, rewards.Count)];
            break;
        }
        return newReward;
    }

    /// <summary>
    /// Cumulative: lists every brick id with reward_at at or below rewardLevel that userBricks
    /// lacks, so level 2 also includes unowned level 1 bricks. Id matching is case-sensitive.
    /// </summary>
    public List<string> GetBrickRewards(int rewardLevel = 0, List<string> userBricks = null)
    {
        if (userBricks == null) userBricks = new List<string>();
        List<string> rewards = new List<string>();
        for (int i = 0; i < bricks.Length; i++)
        {
            JsonData b = bricks[i];
            int rewardAt = (int)b["reward_at"];
            string id = (string)b["id"];
            if (rewardAt <= rewardLevel && !userBricks.Contains(id)) rewards.Add(id);
        }
        Debug.LogWarning("count: " + rewards.Count);
        return rewards;
    }

    /// <summary>
    /// Starts from -1; with no brick rows it stays -1 and is recomputed on the next call.
    /// </summary>
    private void CalculateMaxRewardLevel()
    {
        for (int i = 0; i < bricks.Length; i++)
        {
            JsonData b = bricks[i];
            int rewardAt = (int)b["reward_at"];
            if (rewardAt > maxRewardLevel)
            {
                maxRewardLevel = rewardAt;
            }
        }
    }
		

    /// <summary>
    /// Each call consumes one row; after the last, string.Empty is returned on every call.
    /// </summary>
    public string GetTutorialBrick()
    {
        if (tutorial.Length > 0 && tutorialBrickId < tutorial.Length)
        {
            JsonData b = tutorial [tutorialBrickId];		
            tutorialBrickId++;
            return (string)b ["id"];
        }

        return string.Empty;	
    }


    /// <summary>
    /// Example: rows (target 1, distance 10) and (target 5, distance 20) with bricklevel 6 give 20;
    /// with no matching row the result is 0.
    /// </summary>
    public int MilestoneDistance(int bricklevel)
    {
        int distance = 0;
        for (int i = 0; i < milestones.Length; i++)
        {
            JsonData m = milestones[i];
            if ((int)m["target_milestone"] <= bricklevel)
            {
                distance = (int)m["distance"];
            }
        }
        return distance;
    }


    /// <summary>
    /// Same last-match scan over herolevel; 1 when no row applies.
    /// </summary>
    public int HeroMeterFull(int level)
    {
        int full = 1;
        for (int i = 0; i < herolevel.Length; i++)
        {
            JsonData m = herolevel[i];

            if ((int)m["level"] <= level)
            {
                full = (int)m["needed_bricks"];			
            }
        }
        return full;
    }

    /// <summary>
    /// Exact id match; 0 when the brick has no row.
    /// </summary>
    public int SessionsNeeded(string brickId)
    {
        for (int i = 0; i < sessions.Length; i++)
        {
            JsonData b = sessions [i];
            string id = (string)b["id"];

            if (id == brickId)
            {
                return (int)b["needed_sessions"];
            }

        }
        return 0;
    }
}
