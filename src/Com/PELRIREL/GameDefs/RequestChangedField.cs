using System;
using I2.Loc.SimpleJSON;

namespace Com.PELRIREL.GameDefs
{
	/// <summary>
	/// サーバー通信の際に、ユーザー情報の更新フィールドをしめすフラグ
	/// </summary>
	[Flags]
	public enum RequestChangedField
	{
		/// <summary>
		/// 未定義
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// コイン
		/// </summary>
		Coins = 0x1,
		/// <summary>
		/// ダイヤモンド
		/// </summary>
		Diamonds = 0x2,
		/// <summary>
		/// ユーザー名
		/// </summary>
		UserName = 0x4,
		/// <summary>
		/// ポートレートインデックス（ユーザー画像番号）
		/// </summary>
		PortraitIndex = 0x8,
		/// <summary>
		/// 現在のステージID
		/// </summary>
		StageId = 0x10,
		/// <summary>
		/// ローカル保護用
		/// </summary>
		Roles = 0x20,
		/// <summary>
		/// サインイン
		/// </summary>
		OfficialSignProgress = 0x40,
		/// <summary>
		/// サインイン秒数
		/// </summary>
		OfficialSignDateInSeconds = 0x80,
		/// <summary>
		/// アイテム
		/// </summary>
		ItemsChanged = 0x100,
		/// <summary>
		/// タスク
		/// </summary>
		TasksChanged = 0x200,
		/// <summary>
		/// 実績
		/// </summary>
		AchievementsChanged = 0x400,
		/// <summary>
		/// 教育が完了しました
		/// </summary>
		NewbieGuideFinished = 0x800,
		/// <summary>
		/// ゲームランキング用の記録
		/// </summary>
		RankingScoreChanged = 0x1000,
		/// <summary>
		/// ログイン秒数
		/// </summary>
		StartLoginTimeInSeconds = 0x2000,
		/// <summary>
		/// 初回ログイン秒数
		/// </summary>
		FirstLoginTimeInSeconds = 0x4000,
		/// <summary>
		/// オープニングを見ました
		/// </summary>
		OpeningShowPlayed = 0x8000,
		/// <summary>
		/// 最終ログイン時間
		/// </summary>
		LastLoginTime = 0x10000,
		/// <summary>
		/// パワー
		/// </summary>
		Power = 0x20000,
		/// <summary>
		/// タスクインデックス
		/// </summary>
		ActivityTaskIndex = 0x40000,
		/// <summary>
		/// アイテム 20024の終了時間
		/// </summary>
		Item20024Time = 0x80000,
		/// <summary>
		/// アイテム 20025の終了時間
		/// </summary>
		Item20025Time = 0x100000,
		/// <summary>
		/// タスク
		/// </summary>
		ActivityTaskChanged = 0x200000,
		/// <summary>
		/// ランダムステージ
		/// </summary>
		RandomStageChanged = 0x400000,
		/// <summary>
		/// ステージスコアオフ
		/// </summary>
		StageTopScoreChanged = 0x800000,
		/// <summary>
		/// ステージ星記録
		/// </summary>
		StageStarRecordChanged = 0x1000000,
		/// <summary>
		/// パッケージ記録
		/// </summary>
		GiftPackageRecordChanged = 0x2000000,
	}
}
