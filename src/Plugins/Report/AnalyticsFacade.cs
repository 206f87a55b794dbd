/*
 * Turns one finished level or event into a bundle of event reports and sends them together in one
 * request. LevelEnd and EventEnd differ only in the dimension string, "level" or "event", and both
 * forward to Push. Push builds the entries in a fixed order: a Start entry with starting balances,
 * TakeResource, SpentResource, optional TakeSteps and TakeHardReal entries, then a final entry
 * with the caller's action and ending balances. Each entry repeats Stage, Level, StageMax and
 * LevelMax and carries one dimension. Zero balances are left out through AddOptionalMetric.
 */
namespace Plugins.Report
{
    /// <summary>
    /// Wrapper class for analytics requests. We use Action definition for events from server-side.
    /// </summary>
    public class AnalyticsFacade
    {
        /// <summary>
        /// Use for levels
        /// </summary>
        public static void LevelEnd(Action action, int stage, int level, int stageMax, int levelMax, int soft1Start,
                                    int soft1Take, int soft1Spent, int soft1End, int soft2Start, int soft2Take,
                                    int soft2Spent, int soft2End, int hardStart, int hardTake, int hardSpent,
                                    int hardSpentSteps, int hardEnd, int stepsStart, int stepsTake, int stepsSpent,
                                    int stepsEnd, int fuFactor, int attempts, int hardTakeReal)
        {
            // Arguments are positional, so their order must match Push exactly; two swapped ints
            // would still compile.
            Push(action, stage, level, stageMax, levelMax, soft1Start, soft1Take, soft1Spent, soft1End, soft2Start,
                 soft2Take, soft2Spent, soft2End, hardStart, hardTake, hardSpent, hardSpentSteps, hardEnd, stepsStart,
                 stepsTake, stepsSpent, stepsEnd, fuFactor, attempts, hardTakeReal, "level");
        }
        /// <summary>
        /// Use for events
        /// </summary>
        public static void EventEnd(Action action, int eventId, int levelId, int stageMax, int levelMax, int soft1Start,
                                    int soft1Take, int soft1Spent, int soft1End, int soft2Start, int soft2Take,
                                    int soft2Spent, int soft2End, int hardStart, int hardTake, int hardSpent,
                                    int hardSpentSteps, int hardEnd, int stepsStart, int stepsTake, int stepsSpent,
                                    int stepsEnd, int fuFactor, int attempts, int hardTakeReal)
        {
            // eventId is written into the Stage metric and levelId into the Level metric; only the
            // "event" dimension tells these reports apart from level reports.
            Push(action, eventId, levelId, stageMax, levelMax, soft1Start, soft1Take, soft1Spent, soft1End, soft2Start,
                 soft2Take, soft2Spent, soft2End, hardStart, hardTake, hardSpent, hardSpentSteps, hardEnd, stepsStart,
                 stepsTake, stepsSpent, stepsEnd, fuFactor, attempts, hardTakeReal, "event");
        }

        /// <summary>
        /// Add metric to builder if value is non-zero
        /// </summary>
        /// <param name="builder">Builder</param>
        /// <param name="metric">Metric number</param>
        /// <param name="value">Metric value</param>
        private static void AddOptionalMetric(EventReportBuilder builder, Metric metric, int value)
        {
            // Only zero is omitted; negative values are still sent.
            if (value != 0)
            {
                builder.SetMetric(metric, value);
            }
        }

        private static void Push(Action action, int stage, int level, int stageMax, int levelMax, int soft1Start,
                                int soft1Take, int soft1Spent, int soft1End, int soft2Start, int soft2Take,
                                int soft2Spent, int soft2End, int hardStart, int hardTake, int hardSpent,
                                int hardSpentSteps, int hardEnd, int stepsStart, int stepsTake, int stepsSpent,
                                int stepsEnd, int fuFactor, int attempts, int hardTakeReal, string dimension)
        {
            // The list order becomes the form index order in Analytics.LogEventBundle.
            var bundle = new System.Collections.Generic.List<EventReportBuilder>();
            var builder = new EventReportBuilder();

            //1.StartLevel
            builder.SetAction(Plugins.Report.Action.Start)
                   .SetMetric(Metric.Stage, stage)
                   .SetMetric(Metric.Level, level)
                   .SetMetric(Metric.StageMax, stageMax)
                   .SetMetric(Metric.LevelMax, levelMax)
                   .SetDimension(dimension);
            // Steps appears only on the start and end entries, not on the take or spent entries.
            AddOptionalMetric(builder, Metric.Soft1, soft1Start);
            AddOptionalMetric(builder, Metric.Soft2, soft2Start);
            AddOptionalMetric(builder, Metric.Hard, hardStart);
            AddOptionalMetric(builder, Metric.Steps, stepsStart);

            bundle.Add(builder);

            //Add to score how many we take for level
            builder = new EventReportBuilder();
            // A new builder is needed for each entry, because SetMetric adds to a dictionary and
            // setting the same metric twice on one builder would throw.
            builder.SetAction(Plugins.Report.Action.TakeResource)
                   .SetMetric(Metric.Stage, stage)
                   .SetMetric(Metric.Level, level)
                   .SetMetric(Metric.StageMax, stageMax)
                   .SetMetric(Metric.LevelMax, levelMax)
                   .SetDimension(dimension);
            // No Steps metric here; stepsTake is reported only in the TakeSteps entry.
            AddOptionalMetric(builder, Metric.Soft1, soft1Take);
            AddOptionalMetric(builder, Metric.Soft2, soft2Take);
            AddOptionalMetric(builder, Metric.Hard, hardTake);

            bundle.Add(builder);

            //Reduce to score how many spent
            builder = new EventReportBuilder();
            builder.SetAction(Plugins.Report.Action.SpentResource)
                   .SetMetric(Metric.Stage, stage)
                   .SetMetric(Metric.Level, level)
                   .SetMetric(Metric.StageMax, stageMax)
                   .SetMetric(Metric.LevelMax, levelMax)
                   .SetDimension(dimension);
            AddOptionalMetric(builder, Metric.Soft1, soft1Spent);
            AddOptionalMetric(builder, Metric.Soft2, soft2Spent);
            AddOptionalMetric(builder, Metric.Hard, hardSpent);

            bundle.Add(builder);

            //2 additional metrics
            if (hardSpentSteps > 0)
            {
                // Added only when hard currency was spent on steps; stepsTake is set directly, so
                // it is sent even when zero.
                bundle.Add(
                    new EventReportBuilder().SetAction(Plugins.Report.Action.TakeSteps)
                                  .SetMetric(Metric.Stage, stage)
                                  .SetMetric(Metric.Level, level)
                                  .SetMetric(Metric.StageMax, stageMax)
                                  .SetMetric(Metric.LevelMax, levelMax)
                                  .SetMetric(Metric.Hard, hardSpentSteps)
                                  .SetMetric(Metric.Steps, stepsTake)
                                  .SetDimension(dimension));
            }

            // With hardSpentSteps 3 and hardTakeReal 0, the bundle holds five entries, indexed 0
            // to 4 in the form.
            if (hardTakeReal > 0)
            {
                bundle.Add(
                    new EventReportBuilder().SetAction(Plugins.Report.Action.TakeHardReal)
                                  .SetMetric(Metric.Stage, stage)
                                  .SetMetric(Metric.Level, level)
                                  .SetMetric(Metric.StageMax, stageMax)
                                  .SetMetric(Metric.LevelMax, levelMax)
                                  .SetMetric(Metric.Hard, hardTakeReal)
                                  .SetDimension(dimension));
            }

            //3.End level
            builder = new EventReportBuilder();
            // The caller chooses this action, e.g. Win or Lose; an Action cast from 0 fails
            // Validate and this entry is skipped.
            builder.SetAction(action)
                   .SetMetric(Metric.Stage, stage)
                   .SetMetric(Metric.Level, level)
                   .SetMetric(Metric.StageMax, stageMax)
                   .SetMetric(Metric.LevelMax, levelMax)
                   .SetDimension(dimension);
            AddOptionalMetric(builder, Metric.Soft1, soft1End);
            AddOptionalMetric(builder, Metric.Soft2, soft2End);
            AddOptionalMetric(builder, Metric.Hard, hardEnd);
            AddOptionalMetric(builder, Metric.Steps, stepsEnd);
            // FuFactor and Attempts are reported only on the final entry.
            AddOptionalMetric(builder, Metric.FuFactor, fuFactor);
            AddOptionalMetric(builder, Metric.Attempts, attempts);
            bundle.Add(builder);

            //Report send
            Analytics.LogEventBundle(bundle);
        }
    }
}
