using I2.Loc;
using Constants;

namespace InterfaceV2
{
	/// <summary>
	/// The current task of TaskManager: its description, progress and reward, and the claim button,
	/// enabled once the task is completed. A claim grants the reward and draws the next task.
	/// </summary>
	public class TasksPanel : MenuPanel
	{
		public UILabel DescriptionLabel, ProgressLabel, RewardLabel;
		public UISprite RewardSprite;
		public UIButton ClaimButton;

		public override void UpdateValues()
		{
			UpdateAllValues();
		}

		public void UpdateAllValues()
		{
			TaskManager tasks = TaskManager.SINGLETON;
			DescriptionLabel.text = GetTaskDescription();
			ProgressLabel.text = GetTaskProgress();
			RewardSprite.spriteName = tasks.CurrentRewardSpriteName;
			// Task rewards (bucks, money blast) take their value as the term's {0}.
			RewardLabel.text = string.IsNullOrEmpty(tasks.CurrentRewardTranslationTerm) ? string.Empty :
				string.Format(LocalizationManager.GetTermTranslation(tasks.CurrentRewardTranslationTerm), tasks.RewardValue);
			ClaimButton.isEnabled = tasks.IsTaskCompleted;
		}

		public void UpdateOnChangeLanguage()
		{
			UpdateAllValues();
			HUDManager.SINGLETON.UpdateTaskInGameLabel();
		}

		/// <summary>
		/// Claim button (enabled once the task is completed); SetNewTask refreshes this panel and the HUD tag.
		/// </summary>
		public void ClaimReward()
		{
			TaskManager.SINGLETON.ActivateReward();
			HUDManager.SINGLETON.DeactivateTaskNotification();
			TaskManager.SINGLETON.SetNewTask();
		}

		/// <summary>
		/// The task's objective, from the same terms and values as TaskManager's completion popup.
		/// </summary>
		public static string GetTaskDescription()
		{
			TaskManager tasks = TaskManager.SINGLETON;
			switch (tasks.CurrentTaskType)
			{
				case TaskInfo.TaskType.MoneyGathering:
					return string.Format(LocalizationManager.GetTermTranslation(tasks.MoneyGatheringTerm), tasks.TargetMoney);
				case TaskInfo.TaskType.TapCount:
					return string.Format(LocalizationManager.GetTermTranslation(tasks.TapCountTerm), tasks.TargetNumber);
				case TaskInfo.TaskType.PickUpgrade:
					return string.Format(LocalizationManager.GetTermTranslation(tasks.PickUpgradeTerm), tasks.PickLevelTarget.ToString("F0"));
				case TaskInfo.TaskType.BoxOpened:
					return string.Format(LocalizationManager.GetTermTranslation(tasks.BoxOpenedTerm), tasks.TargetNumber);
				case TaskInfo.TaskType.InvestmentQuantity:
					return string.Format(LocalizationManager.GetTermTranslation(tasks.InvestmentQuantityTerm), tasks.TargetNumber,
						LocalizationManager.GetTermTranslation(string.Format(InvestmentsManager.SINGLETON.InvestmentTitleTerm, tasks.InvestmentID + 1)));
			}
			return string.Empty;
		}

		/// <summary>
		/// Done so far against the target, e.g. "12/50"; the pick task counts levels.
		/// </summary>
		public static string GetTaskProgress()
		{
			TaskManager tasks = TaskManager.SINGLETON;
			switch (tasks.CurrentTaskType)
			{
				case TaskInfo.TaskType.MoneyGathering:
					return (tasks.TargetMoney - tasks.RemainingMoney) + "/" + tasks.TargetMoney;
				case TaskInfo.TaskType.PickUpgrade:
					float level = tasks.IsTaskCompleted ? tasks.PickLevelTarget : System.Math.Min(LevelManager.SINGLETON.PickMiner.CurrentLevel, tasks.PickLevelTarget);
					return level.ToString("F0") + "/" + tasks.PickLevelTarget.ToString("F0");
				case TaskInfo.TaskType.None:
					return string.Empty;
			}
			return (tasks.TargetNumber - tasks.RemainingNumber) + "/" + tasks.TargetNumber;
		}
	}
}
