/*
 * Tallies points per role for the player's assessment, along with the indexes of questions already
 * used and whether the intro was seen. It converts this state to and from AssesmentResults. The
 * dictionary is seeded with sixteen roles at zero. Saving flattens it into parallel arrays of role
 * names and scores, and loading parses the names back. Each constructor sets the static Instance,
 * which SaveAssesment reads together with Player.Instance.
 */
using System.Collections.Generic;
using UnityEngine;

    public class PlayerAssessment
    {
        public static PlayerAssessment Instance;

        public Dictionary<RolePoint, int> PlayerRolePoints
        {
            get
            {
                return playerRolePoints;
            }
        }

        public List<int> UsedQuestionIndexes;

        public bool SeenIntro;

        private Dictionary<RolePoint, int> playerRolePoints;

        public PlayerAssessment()
        {
            playerRolePoints = new Dictionary<RolePoint, int>()
            {
                {RolePoint.Realistic, 0},
                {RolePoint.Investigative, 0},
                {RolePoint.Artistic, 0},
                {RolePoint.Social, 0},
                {RolePoint.Enterprising, 0},
                {RolePoint.Conventional, 0},
                {RolePoint.Shaper, 0},
                {RolePoint.Coordinator, 0},
                {RolePoint.Implementer, 0},
                {RolePoint.Completer_Finisher, 0},
                {RolePoint.Resource_Investigator, 0},
                {RolePoint.Teamworker, 0},
                {RolePoint.Plant, 0},
                {RolePoint.Monitor_Evaluator, 0},
                {RolePoint.Specialist, 0},
                {RolePoint.NO_DATA, 0}
            };

            UsedQuestionIndexes = new List<int>();

            Instance = this;

            playerRolePoints = new Dictionary<RolePoint, int>()
            {
                {RolePoint.Realistic, 0},
                {RolePoint.Investigative, 0},
                {RolePoint.Artistic, 0},
                {RolePoint.Social, 0},
                {RolePoint.Enterprising, 0},
                {RolePoint.Conventional, 0},
                {RolePoint.Shaper, 0},
                {RolePoint.Coordinator, 0},
                {RolePoint.Implementer, 0},
                {RolePoint.Completer_Finisher, 0},
                {RolePoint.Resource_Investigator, 0},
                {RolePoint.Teamworker, 0},
                {RolePoint.Plant, 0},
                {RolePoint.Monitor_Evaluator, 0},
                {RolePoint.Specialist, 0},
                {RolePoint.NO_DATA, 0}
            };
            
        }

        /// <summary>
        /// Rebuilds state from saved results: every role starts at 0, then each saved name is
        /// parsed back to a RolePoint and given its score, so roles missing from the save stay 0.
        /// </summary>
        public PlayerAssessment(AssesmentResults assesmentResults)
        {
            playerRolePoints = new Dictionary<RolePoint, int>()
            {
                {RolePoint.Realistic, 0},
                {RolePoint.Investigative, 0},
                {RolePoint.Artistic, 0},
                {RolePoint.Social, 0},
                {RolePoint.Enterprising, 0},
                {RolePoint.Conventional, 0},
                {RolePoint.Shaper, 0},
                {RolePoint.Coordinator, 0},
                {RolePoint.Implementer, 0},
                {RolePoint.Completer_Finisher, 0},
                {RolePoint.Resource_Investigator, 0},
                {RolePoint.Teamworker, 0},
                {RolePoint.Plant, 0},
                {RolePoint.Monitor_Evaluator, 0},
                {RolePoint.Specialist, 0},
                {RolePoint.NO_DATA, 0}
            };

            UsedQuestionIndexes = new List<int>();

            // Loops over roleScores and reads roleScoresKeys at the same index, so the key array
            // must be at least as long. Enum.Parse throws ArgumentException for a name not in
            // RolePoint.
            for(int i = 0; i < assesmentResults.roleScores.Length; i ++)
            {
                RolePoint rolePoint = (RolePoint)System.Enum.Parse(typeof(RolePoint), assesmentResults.roleScoresKeys[i]);
                playerRolePoints[rolePoint] = assesmentResults.roleScores[i];
            }

            for(int i = 0; i < assesmentResults.completedQuestionsIndexes.Length; i++)
            {
                UsedQuestionIndexes.Add(assesmentResults.completedQuestionsIndexes[i]);
            }

            SeenIntro = assesmentResults.seenIntro;

            Instance = this;
        }

        public void AddPoint(RolePoint rolePoint)
        {
            // Only the sixteen seeded roles can be incremented; any other key throws
            // KeyNotFoundException.
            playerRolePoints[rolePoint]++;
        }

        private int[] ToIntArrayResults(Dictionary<RolePoint, int> dictionary)
        {
            int[] array = new int[dictionary.Count];

            int count = 0;

            // Both converters walk the same dictionary's Keys, and nothing changes it between the
            // two calls in SaveAssesmentResults, so index i of the scores matches index i of the
            // names.
            foreach (RolePoint key in dictionary.Keys)
            {
                array[count] = dictionary[key];
                count++;
            }

            return array;
        }

        private string[] ToStringArrayResults(Dictionary<RolePoint, int> dictionary)
        {
            string[] array = new string[dictionary.Count];

            int count = 0;

            foreach (RolePoint key in dictionary.Keys)
            {
                // Stores the enum name, such as "Social", which the loading constructor parses
                // back.
                array[count] = key.ToString();
                count++;
            }

            return array;
        }

        public AssesmentResults SaveAssesmentResults()
        {
            // The used indexes are copied into a new array. If Social has 3 and every other role
            // 0, Social's name and the score 3 sit at the same index in the two arrays.
            return new AssesmentResults()
            {
                completedQuestionsIndexes = UsedQuestionIndexes.ToArray(),
                roleScores = ToIntArrayResults(playerRolePoints),
                roleScoresKeys = ToStringArrayResults(playerRolePoints),
                seenIntro = SeenIntro
            };
        }

        public static void LoadAssesmentResults(AssesmentResults assesmentResults)
        {
            new PlayerAssessment(assesmentResults);
        } 

        /// <summary>
        /// Needs both Player.Instance and PlayerAssessment.Instance set; stores a fresh snapshot on
        /// the player, replacing the earlier one.
        /// </summary>
        public static void SaveAssesment()
        {
            Player.Instance.SavedAssesmentResults = Instance.SaveAssesmentResults();
        }
    }
