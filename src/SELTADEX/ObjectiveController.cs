/*
 * Tracks the five story objectives as a fixed, ordered chain whose completion flags live in
 * PlayerPrefs. ObjectiveController builds the chain lazily on the first GetObjectiveList call, and
 * that is also when each objective subscribes to its Messenger event, so no objective reacts to
 * game events before that call. An event either completes an objective directly or triggers a
 * check against DataStorage collections, and completion writes the flag and broadcasts
 * OBJECTIVE_COMPLETED.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SELTADEX
{
    public static class ObjectiveController
    {
        /// <summary>
        /// Fixed-order chain built once by Setup and kept for the life of the program; the index is
        /// the order in which objectives are revealed.
        /// </summary>
        static Objective[] aObjectives;

        static void Setup()
        {
            aObjectives = new Objective[5];

            aObjectives[0] = new ObjectiveTravelToAssemblyHall();
            aObjectives[1] = new ObjectivePickupTulipSurprise();
            aObjectives[2] = new ObjectiveFindWillsOtherPranks();
            aObjectives[3] = new ObjectiveFindPiecesOfTimeCapsule();
            aObjectives[4] = new ObjectiveStopWill();
        }

        /// <summary>
        /// Returns the completed objectives plus the first incomplete one, newest first, because a
        /// Stack's ToArray yields items in pop order. Example: with entries 0 and 1 completed and 2
        /// not, it pushes 0, 1, 2, breaks, and returns [2, 1, 0]; with all five completed it
        /// returns [4, 3, 2, 1, 0]; with entry 0 incomplete it returns just [0].
        /// </summary>
        public static Objective[] GetObjectiveList()
        {
            if (aObjectives == null)
            {
                Setup();
            }

            Stack<Objective> aList = new Stack<Objective>();

            for (int i = 0; i < aObjectives.Length; i++)
            {
                Objective oTemp = aObjectives[i];

                if (oTemp.IsObjectiveCompleted())
                {
                    aList.Push(oTemp);
                }
                else
                {
                    aList.Push(oTemp);
                    // Later entries stay out of the list even if their own flags are already set.
                    break;
                }
            }

            return aList.ToArray();
        }

    }

    /// <summary>
    /// Completion is a persisted 0/1 PlayerPrefs flag keyed by the objective's enum value, so it
    /// survives restarts; subclasses set name and type in their constructors.
    /// </summary>
    public class Objective
    {
        protected EnumObjectives eObjectiveType;
        protected string sObjectiveName;
        
        public virtual bool IsObjectiveCompleted()
        {
            // The key uses the enum's name, e.g. "completed_eStopWill"; a missing key reads as the
            // default 0, meaning not completed.
            return PlayerPrefs.GetInt("completed_" + eObjectiveType,0) == 1;
        }

        /// <summary>
        /// Nothing stops a repeat call, so each later call rewrites the flag and broadcasts again.
        /// </summary>
        public void CompleteObjective()
        {
            PlayerPrefs.SetInt("completed_" + eObjectiveType, 1);
            Debug.Log("Completed " + eObjectiveType);
            Messenger.Broadcast(Events.OBJECTIVE_COMPLETED, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public void ResetObjective()
        {
            // With the key gone, IsObjectiveCompleted falls back to false.
            PlayerPrefs.DeleteKey("completed_" + eObjectiveType);
        }

        public virtual void CheckCompletedObjective()
        {
            
        }

        public string GetObjectiveName()
        {
            return sObjectiveName;
        }

        public EnumObjectives GetObjectiveType()
        {
            return eObjectiveType;
        }
    }

    public class ObjectiveFindPiecesOfTimeCapsule : Objective
    {

        public ObjectiveFindPiecesOfTimeCapsule()
        {
            sObjectiveName = "Find Pieces of the Time Capsule";
            eObjectiveType = EnumObjectives.eFindPiecesOfTheTimeCapsule;

            // The check runs on every collected time piece, so completion happens on the collect
            // that makes the set whole.
            Messenger.AddListener(Events.COLLECT_TIME_PIECE, CheckCompletedObjective);
        }

        ~ObjectiveFindPiecesOfTimeCapsule()
        {
            Messenger.RemoveListener(Events.COLLECT_TIME_PIECE, CheckCompletedObjective);
        }

        public override void CheckCompletedObjective()
        {
            bool bIsObjectiveCompleted = false;

            // All six pieces are required; a missing one leaves the flag untouched.
            if (DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eConnectingWhatsit) &&
                DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eLockingThingy) &&
                DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.ePileOfGears) &&
                DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eSpinAMaJigger) &&
                DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eTheClankinator) &&
                DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eVitalGizmo))
            {
                bIsObjectiveCompleted = true;
            }

            if (bIsObjectiveCompleted)
            {
                CompleteObjective();
            }
        }
    }

    public class ObjectiveFindWillsOtherPranks : Objective
    {

        public ObjectiveFindWillsOtherPranks()
        {
            sObjectiveName = "Find Will's other pranks";
            eObjectiveType = EnumObjectives.eFindWillsOtherPranks;

            // Shares COLLECT_PRANK with ObjectivePickupTulipSurprise, so one collect runs both
            // checks.
            Messenger.AddListener(Events.COLLECT_PRANK, CheckCompletedObjective);
        }

        ~ObjectiveFindWillsOtherPranks()
        {
            Messenger.RemoveListener(Events.COLLECT_PRANK, CheckCompletedObjective);
        }

        public override void CheckCompletedObjective()
        {
            bool bIsObjectiveCompleted = false;

            if (DataStorage.HasPrank(DataStorage.PrankType.eTulipSurprise) &&
                DataStorage.HasPrank(DataStorage.PrankType.eBiliousBladder) &&
                DataStorage.HasPrank(DataStorage.PrankType.eHairQueen) &&
                DataStorage.HasPrank(DataStorage.PrankType.eMagicMirror) &&
                DataStorage.HasPrank(DataStorage.PrankType.eRope) &&
                DataStorage.HasPrank(DataStorage.PrankType.eSpanish))
            {
                bIsObjectiveCompleted = true;
            }

            if (bIsObjectiveCompleted)
            {
                CompleteObjective();
            }
        }
    }

    public class ObjectivePickupTulipSurprise : Objective
    {

        public ObjectivePickupTulipSurprise()
        {
            sObjectiveName = "Pick up the Tulip Surprise";
            eObjectiveType = EnumObjectives.ePickupTulipSurprise;

            Messenger.AddListener(Events.COLLECT_PRANK, CheckCompletedObjective);
        }

        ~ObjectivePickupTulipSurprise()
        {
            Messenger.RemoveListener(Events.COLLECT_PRANK, CheckCompletedObjective);
        }

        public override void CheckCompletedObjective()
        {
            // Completes as soon as the Tulip Surprise is held, whichever prank raised the event.
            if (DataStorage.HasPrank(DataStorage.PrankType.eTulipSurprise))
            {
                CompleteObjective();
            }
        }
    }

    public class ObjectiveStopWill : Objective
    {
        public ObjectiveStopWill()
        {
            sObjectiveName = "STOP WILL!";
            eObjectiveType = EnumObjectives.eStopWill;

            Messenger.AddListener(Events.OBJECTIVE_STOP_WILL, CompleteObjective);
        }

        ~ObjectiveStopWill()
        {
            Messenger.RemoveListener(Events.OBJECTIVE_STOP_WILL, CompleteObjective);
        }
    }

    public class ObjectiveTravelToAssemblyHall : Objective
    {

        public ObjectiveTravelToAssemblyHall()
        {
            sObjectiveName = "Travel To Assembly Hall";
            eObjectiveType = EnumObjectives.eTravelToAssemblyHall;

            Messenger.AddListener(Events.OBJECTIVE_ASSEMBLY_HALL, CompleteObjective);
        }

        ~ObjectiveTravelToAssemblyHall()
        {
            Messenger.RemoveListener(Events.OBJECTIVE_ASSEMBLY_HALL, CompleteObjective);
        }
    }
}
