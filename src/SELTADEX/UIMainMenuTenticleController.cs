/*
 * Fills the four main-menu tentacles as a progress chain each time the menu is enabled. Prank
 * count fills the first tentacle until the Magic Mirror prank is held, then it fills the second.
 * Time pieces fill the third only once the second is full, and the fourth lights only when the
 * third is full and the ride minigame is unlocked. Each fraction from 0 to 1 goes to a
 * UIMainMenuTenticleSection.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIMainMenuTenticleController : MonoBehaviour
    {
        public UIMainMenuTenticleSection aPinballWhizzer;
        public UIMainMenuTenticleSection aBeckyBlitz;
        public UIMainMenuTenticleSection aRap;
        public UIMainMenuTenticleSection aRide;
        
        /// <summary>
        /// Recomputed on every enable, so the display follows DataStorage as it is when the menu
        /// appears.
        /// </summary>
        void OnEnable()
        {
            float fPinballWhizzer = 0.0f;
            float fBeckyBlitz = 0.0f;
            float fRap = 0.0f;
            float fRide = 0.0f;

            int iPrankObjectives = 0;

            int iTimePieceObjectives = 0;

            if (DataStorage.HasPrank(DataStorage.PrankType.eBiliousBladder))
            {
                iPrankObjectives++;
            }

            if (DataStorage.HasPrank(DataStorage.PrankType.eTulipSurprise))
            {
                iPrankObjectives++;
            }

            if (DataStorage.HasPrank(DataStorage.PrankType.eSpanish))
            {
                iPrankObjectives++;
            }

            if (DataStorage.HasPrank(DataStorage.PrankType.eRope))
            {
                iPrankObjectives++;
            }

            if (DataStorage.HasPrank(DataStorage.PrankType.eHairQueen))
            {
                iPrankObjectives++;
            }

            // Magic Mirror is tested last, so the count already includes the other five pranks.
            // Holding it fills the first tentacle and moves the count to the second. For example,
            // the mirror plus three others gives 1.0 and 4/6 ≈ 0.67, while four others without the
            // mirror give 4/6 on the first tentacle and 0 on the second.
            if (DataStorage.HasPrank(DataStorage.PrankType.eMagicMirror))
            {
                iPrankObjectives++;
                fPinballWhizzer = 1.0f;

                if (iPrankObjectives != 0)
                {
                    fBeckyBlitz = iPrankObjectives / 6.0f;
                }
                else
                {
                    fBeckyBlitz = 0;
                }

            }
            else
            {
                if (iPrankObjectives != 0)
                {
                    fPinballWhizzer = iPrankObjectives / 6.0f;
                }
                else
                {
                    fPinballWhizzer = 0;
                }
            }

            // Only a full second tentacle lets time pieces count. With all six pranks, 6 / 6.0f is
            // exactly 1.0. Otherwise fRap and fRide stay 0.
            if (fBeckyBlitz == 1.0f)
            {

                if (DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eLockingThingy))
                {
                    iTimePieceObjectives++;
                }

                if (DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.ePileOfGears))
                {
                    iTimePieceObjectives++;
                }

                if (DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eSpinAMaJigger))
                {
                    iTimePieceObjectives++;
                }

                if (DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eTheClankinator))
                {
                    iTimePieceObjectives++;
                }

                if (DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eVitalGizmo))
                {
                    iTimePieceObjectives++;
                }

                if (DataStorage.HasTimePiece(DataStorage.TimeCapsulePiece.eConnectingWhatsit))
                {
                    iTimePieceObjectives++;
                }

                if (iTimePieceObjectives != 0)
                {
                    fRap = iTimePieceObjectives / 6.0f;
                }
                else
                {
                    fRap = 0;
                }
            }

            // The fourth tentacle is all or nothing.
            if (fRap == 1.0f)
            {
                if (DataStorage.HasUnlockedMinigame(EnumMiniGames.eRideLikeTheWind))
                {
                    fRide = 1.0f;
                }
            }
            
            aPinballWhizzer.SetCompletionAmount(fPinballWhizzer);
            aBeckyBlitz.SetCompletionAmount(fBeckyBlitz);
            aRap.SetCompletionAmount(fRap);
            aRide.SetCompletionAmount(fRide);
        }
    }
}
