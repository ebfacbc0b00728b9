/*
 * Drives races frame by frame through Play commands to check nitro fuel and thrust, and when the
 * player's car and the opponent respawn. Commands such as "touch", "key", "frames" and per-wheel
 * "isGrounded" overrides set up each case before positions, rotations and velocities are compared.
 */
using UnityEngine;
using Xunit;

namespace Game
{
    /// <summary>
    /// Jobs 8, 9 and 10: nitro, the player's respawn and the opponent's.
    /// </summary>
    public class CarTests
    {
        /// <summary>
        /// Four commands joined by '|'; callers split them, so one string can serve the player's
        /// car or, after renaming, the opponent.
        /// </summary>
        private const string WheelsOff = "CarWheel0 isGrounded false|CarWheel1 isGrounded false|CarWheel2 isGrounded false|CarWheel3 isGrounded false";

        [Fact]
        public void NitroPickupFillsTheTankAndHoldingLeftControlDrainsItAndPushesTheCar()
        {
            Play.Race();
            PlayerNitro nitro = Play.Get<PlayerNitro>("Car");
            Play.Run("touch Car Nitro");
            // A single pickup adds 25, and the pickup object is deactivated once it is collected.
            Assert.Equal(25f, nitro.NitroLevel);
            Assert.False(Play.Active("Nitro"));

            Play.Run("key LeftControl down", "frames 59");
            // Holding the key for 59 frames should leave about 15; the range allows a small timing
            // slack on either side.
            Assert.InRange(nitro.NitroLevel, 14.7f, 15.3f);
            Assert.True(Play.Get<Rigidbody>("Car").velocity.z > 0f);
        }

        [Fact]
        public void NitroStopsAtAHundred()
        {
            Play.Race();
            PlayerNitro nitro = Play.Get<PlayerNitro>("Car");
            Collider pickup = Play.Get<Collider>("Nitro");
            for (int i = 0; i < 5; i++)
            {
                // OnTriggerEnter is called directly, so no physics contact is needed: five pickups
                // would add 125, but the level stops at 100.
                nitro.OnTriggerEnter(pickup);
            }

            Assert.Equal(100f, nitro.NitroLevel);
        }

        [Fact]
        public void AnEmptyTankEndsThePush()
        {
            Play.Race();
            Rigidbody body = Play.Get<Rigidbody>("Car");
            Play.Run("touch Car Nitro", "key LeftControl down", "frames 180");
            Assert.Equal(0f, Play.Get<PlayerNitro>("Car").NitroLevel);
            Assert.False(Play.Get<VehicleNitro>("Car").applyNitro);

            Vector3 velocity = body.velocity;
            Play.Run("frames 10");
            // Exact equality over 10 more frames shows that nitro no longer adds any force once
            // the 25 units have run out.
            Assert.Equal(velocity, body.velocity);
        }

        [Fact]
        public void ACarWithNoWheelOnTheGroundRespawnsAtItsPreviousWaypointTurnedAroundAtRest()
        {
            Play.Race();
            Rigidbody body = Play.Get<Rigidbody>("Car");
            Play.Run("touch Car Checkpoint");
            body.velocity = new Vector3(0f, 5f, 5f);
            // The car is moving and spinning before it is respawned, so the zero checks below show
            // that the respawn clears both velocities.
            body.angularVelocity = Vector3.one;
            Play.Run(WheelsOff.Split('|'));
            Play.Run("frames 150");

            // After touching the checkpoint the car is expected at (0, 2, 100), turned to a yaw of
            // 180.
            Play.Near(new Vector3(0f, 2f, 100f), body.transform.position);
            Play.Near(new Vector3(0f, 180f, 0f), body.transform.eulerAngles);
            Assert.Equal(Vector3.zero, body.velocity);
            Assert.Equal(Vector3.zero, body.angularVelocity);
        }

        [Fact]
        public void OneWheelOnTheGroundKeepsTheCarInPlace()
        {
            Play.Race();
            // The range [..3] keeps only the first three commands, so CarWheel3 stays on the
            // ground.
            Play.Run(WheelsOff.Split('|')[..3]);
            Play.Run("frames 150");
            Play.Near(new Vector3(-3f, 0f, 0f), GameObject.Find("Car").transform.position);
        }

        [Fact]
        public void TheRespawnButtonPutsTheCarAtItsPreviousWaypoint()
        {
            Play.Race();
            Transform car = GameObject.Find("Car").transform;
            car.position = new Vector3(7f, 0f, 7f);
            Play.Run("InGameManager Respawn");
            Play.Near(new Vector3(0f, 2f, 0f), car.position);
            Play.Near(new Vector3(0f, 180f, 0f), car.eulerAngles);
        }

        [Fact]
        public void AStuckOpponentRespawnsAtItsPreviousWaypointAfterTheSetTime()
        {
            Play.Race();
            Transform opponent = GameObject.Find("Opponent").transform;
            // After 170 frames the opponent is still at (3, 0, 0); 20 frames later it is at (0, 2,
            // 0), so its stuck timer runs out in between.
            Play.Run("frames 170");
            Play.Near(new Vector3(3f, 0f, 0f), opponent.position);

            Play.Run("frames 20");
            Play.Near(new Vector3(0f, 2f, 0f), opponent.position);
        }

        [Fact]
        public void AMovingOpponentRespawnsOnlyOnceAirborneForTheSetTime()
        {
            Play.Race();
            Rigidbody body = Play.Get<Rigidbody>("Opponent");
            body.velocity = new Vector3(0f, 0f, 10f);
            Play.Run("frames 200");
            // Moving at 10 on z, the opponent covers more than 30 in 200 frames, so it has not
            // been respawned.
            Assert.True(body.transform.position.z > 30f);

            // Renaming "Car" to "Opponent" gives the commands for OpponentWheel0 to
            // OpponentWheel3.
            Play.Run(WheelsOff.Replace("Car", "Opponent").Split('|'));
            Play.Run("frames 200");
            Assert.Equal(2f, body.transform.position.y);
        }
    }
}
