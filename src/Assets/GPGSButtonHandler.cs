/*
 * Hooks two UI buttons so that a click opens the Play Games achievements or leaderboards screen
 * when signed in, or starts sign-in otherwise.
 */
using UnityEngine;

public class GPGSButtonHandler : MonoBehaviour {

	public UIButton AchievementsButton;
	public UIButton LeaderboardsButton;
    
    void Start () {

        EventDelegate.Callback achievementsClick = delegate() {
			Debug.Log("SHOW ACHIEVEMENTS");

			if (PlayGameServices.isSignedIn()) {
				PlayGameServices.showAchievements ();
			}
			else {
				// Signing in here does not open the screen afterwards, so a second click is needed
				// once sign-in succeeds.
				PlayGameServices.authenticate();
			}
        };

		EventDelegate.Callback leaderboardsClick = delegate() {
			Debug.Log("SHOW LEADERBOARDS");
			
			if (PlayGameServices.isSignedIn()) {
				PlayGameServices.showLeaderboards ();
			}
			else {
				PlayGameServices.authenticate();
			}
		};

		EventDelegate achievementsButtonEventDelegate = new EventDelegate(achievementsClick);
		EventDelegate leaderboardsButtonEventDelegate = new EventDelegate(leaderboardsClick);
		
		// Both button fields must be assigned before Start runs, because the handlers are attached
		// here.
		AchievementsButton.GetComponent<UIButton> ().onClick.Add (achievementsButtonEventDelegate);
		LeaderboardsButton.GetComponent<UIButton> ().onClick.Add (leaderboardsButtonEventDelegate);
    }
}
