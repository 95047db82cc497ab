using System;
using System.Linq;
using Xunit;

public class SdkTests
{
    // The login screen's enter button signs in with the Taiwan SDK (SDKManager_Tw); the SDK
    // signs the device in with its own account, made on its first sign-in and kept in its
    // persistent data, which the game logs in with: logged out and in again, it is the same account
    // with the same role. Leaving the game from the city with stamina spent hands the
    // stamina notice (when the stamina will be full) to the device's local notifications.
    [Fact]
    public void TheDevicesAccountAndTheStaminaNotice()
    {
        using (PlayerGame g = new PlayerGame("sdk-test-"))
        {
            g.ToCity("Signer");
            g.EnterAgain();
            g.WaitFor(() => CityGame.InState(EGameState.City) && g.Show().Contains("m_heroNameLabel: Signer"), "the same account's role in the city");
            Assert.Empty(UnityEngine.iOS.NotificationServices.scheduledLocalNotifications);

            // Level 1101 spends 5 of the full 100 points; the user closes the game (the Player's
            // quit): OnApplicationQuit.
            RoleGrowthTests.ClearLevel1101(g);
            g.Run("quit");
            UnityEngine.iOS.LocalNotification notice = UnityEngine.iOS.NotificationServices.scheduledLocalNotifications.Single();
            Assert.Equal("Your stamina is full. Come back and fight!", notice.alertBody);
            Assert.True(notice.fireDate > DateTime.Now.AddMinutes(5));
        }
    }
}
