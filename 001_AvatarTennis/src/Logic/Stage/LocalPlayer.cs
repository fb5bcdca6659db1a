/*
 * Drives a Player from a gamepad. On each Update it reads the stick and buttons and turns them
 * into movement, shot preparation, serve power and aim, and then lets the base Player.Update move
 * the body. The constructor creates and registers an input group with a radial dead zone for the
 * selection's controller. Stick input is flipped according to the court side the camera views
 * from, which is set through the static CameraCourtSide and shared by all local players. HitBall
 * and HitServeBall add rumble scaled by shot power on top of the base behaviour.
 */
using System;
using Quasar.Input;
using Microsoft.Xna.Framework.Input;
using Quasar.Global;
using Microsoft.Xna.Framework;

namespace AvatarTennis.Logic.Stage
{
    internal class LocalPlayer : Player
    {
        public enum InputCodes
        {
            Move,
            SpinShot,
            SliceShot,
            LobShot
        }

        LocalPlayerSelection playerSelection;

        DefaultXboxGamepadGroup inputGroup;

        public PlayerIndex Owner { get { return playerSelection.PlayerIndex; } }

        public event Action OnChangeCamera;
        /// <summary>
        /// This field is static, so one camera side applies to every local player. It defaults to
        /// Bottom.
        /// </summary>
        private static CourtSide cameraCourtSide=CourtSide.Bottom;
        public static CourtSide CameraCourtSide { set { cameraCourtSide = value; } }

        public LocalPlayer(Stage stage, LocalPlayerSelection selection)
            : base(stage, selection)
        {
            this.playerSelection = selection;
            inputGroup = InputManager.Instance.CreateXboxGamepadGroup(selection.PlayerIndex);

            // A radial dead zone uses the stick's distance from its centre instead of testing each
            // axis on its own.
            Gamepad.DeadZoneSetting set = new Gamepad.DeadZoneSetting(Gamepad.DeadZoneTypes.Radial, 0.25f, 0.15f);
            inputGroup.SetDeadZone(set);

            InputManager.Instance.AddInputGroup(inputGroup);
        }

        public override void Update()
        {
            Vector2 movement = inputGroup.Movement();
            // Normalizing turns any deflection past the dead zone into a full-length direction, so
            // movement speed does not depend on how far the stick is pushed. A zero vector is left
            // as it is.
            if(!movement.ZeroLength()) movement.Normalize();

            // Worked cases: a Bottom player with the camera on Bottom gets X and Y both negated
            // here. A Top player with the camera on Top gets Y negated here and again below, so
            // the input is unchanged. A Top player with the camera on Bottom gets only the Y flip
            // below. A Bottom player with the camera on Top gets no flip.
            if (cameraCourtSide == CourtSide)
            {
                movement.Y = movement.Y * -1;
                if (CourtSide == CourtSide.Bottom)
                    movement.X = movement.X * -1;
            }

            if (CourtSide != CourtSide.Bottom)
            {
                movement.Y = movement.Y * -1;
            }
            

            // Releasing Back raises OnChangeCamera, but only when a handler is attached.
            if (OnChangeCamera != null && inputGroup.BackReleased())
                OnChangeCamera();
            
            switch (state)
            {
                case PlayerState.Normal:
                    SetDesiredSpeed(movement);

                    // Only one shot is prepared per frame, in priority order: A for topspin, then
                    // X or B for slice, then Y for lob.
                    if (inputGroup.ButtonA())
                    {
                        PrepareHit(BaseShotType.TopSpin);
                    }
                    else if (inputGroup.ButtonX() || inputGroup.ButtonB())
                    {
                        PrepareHit(BaseShotType.Slice);
                    }
                    else if (inputGroup.ButtonY())
                    {
                        PrepareHit(BaseShotType.Lob);
                    }

                    break;
                case PlayerState.Serve:
                    // In the Serve state the server may only slide sideways, and the base Update
                    // also halves that speed.
                    movement.Y = 0;
                    SetDesiredSpeed(movement);
                    if (inputGroup.ButtonA() || inputGroup.ButtonX() || inputGroup.ButtonB())
                    {
                        PrepareServe();
                    }
                    break;
                case PlayerState.ChargingServe:
                    aimDirection = getAimDirection(movement);
                    // Serve power is locked on the first press. Until then ServeHitPower keeps
                    // rising with charging time, and if no button is pressed the base class locks
                    // it at 0 when the charge time runs out.
                    if (!IsServePowerSet)
                    {
                        if (inputGroup.ButtonA() || inputGroup.ButtonX() || inputGroup.ButtonB())
                        {
                            SetServePower(ServeHitPower);
                        }
                    }
                    // The power is passed through GameMath.Interpolate between 0.5 and 1 and then
                    // scaled by 0.1, which gives a light rumble that is reissued every frame while
                    // charging.
                    float power = GameMath.Interpolate(0.5f, 1, ServeHitPower);
                    Gamepad.Instance(Owner).vibrateFor(0.1f * power, 0, 100);
                    break;
                case PlayerState.ChargingHit:
                    // While a stroke is charging, the stick steers the aim. The base Update
                    // applies this direction to aimedTarget every frame.
                    aimDirection = getAimDirection(movement);
                    float hitPower = GameMath.Interpolate(0.5f, 1, HitPower);
                    Gamepad.Instance(Owner).vibrateFor(0.1f * hitPower, 0, 100);
                    break;
            }


            base.Update();
        }

        /// <summary>
        /// Aim is defined toward positive Y. For a Bottom player with the camera on its side,
        /// Update negated Y, so this negates it back and the aim Y equals the raw stick Y. X stays
        /// negated in that case. All other cases return the movement as Update left it.
        /// </summary>
        Vector2 getAimDirection(Vector2 movement)
        {
            Vector2 res = movement;
            if (cameraCourtSide == CourtSide && CourtSide == CourtSide.Bottom)
                res.Y = res.Y * -1;
            return res;
        }



        protected override void HitBall()
        {
            // The base runs first, so preparedShotType already reflects any change to Almost made
            // there before the rumble is chosen.
            base.HitBall();
            float vibration = GameMath.Interpolate(0.5f, 1, HitPower);

            // Ordinary strokes rumble at half the scaled strength, while a smash or serve rumbles
            // at full strength, both for the same duration.
            switch (preparedShotType)
            {
                case ShotType.Almost:
                case ShotType.Lob:
                case ShotType.TopSpin:
                case ShotType.Slice:
                    Gamepad.Instance(Owner).vibrateFor(0.5f*vibration, 0.5f*vibration, 350);
                    break;
                case ShotType.Smash:
                case ShotType.Serve:
                    Gamepad.Instance(Owner).vibrateFor(vibration, vibration, 350);
                    break;
            }
        }

        protected override void HitServeBall()
        {
            base.HitServeBall();
            // Serve rumble uses the locked serve power, not HitPower.
            float vibration = GameMath.Interpolate(0.5f, 1, ServeHitPower);
            Gamepad.Instance(Owner).vibrateFor(vibration,vibration, 350);
        }
    }
}
