/*
 * Declares the user-interface calls the model relies on: a save prompt, a data flush, captioned
 * long-running work and a saving switch.
 */
using System;

namespace CBusLogicModel.Interface
{
    public interface IUserInterface
    {
        ISaveUnitPromptResult SaveUnitPrompt();

        void FlushData();

        bool StartTimeConsumingWork(string caption, Func<bool> task, ref Action<int> progressUpdate);

        bool SavingEnabled { get; set; }
    }
}
