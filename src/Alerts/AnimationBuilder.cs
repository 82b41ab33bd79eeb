using Charting;
using SkiaSharp;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alerts
{
    /// <summary>
    /// Defines an animation
    /// </summary>
    class ViewAnimator
    {
        /// <summary>
        /// Field for translate animation
        /// </summary>
        private LinearSegment moveInfo;

        /// <summary>
        /// Field for scale animation
        /// </summary>
        private PointTween zoomInfo;

        /// <summary>
        /// Field for rotate animation
        /// </summary>
        private FloatTween rotateInfo;

        /// <summary>
        /// Element involved in the animation. Stored to revert the original values
        /// </summary>
        private SvgElement2 canvas;

        /// <summary>
        /// Original parent matrix
        /// </summary>
        private SKMatrix originalCameraMatrix;

        /// <summary>
        /// Original element matrix
        /// </summary>
        private SKMatrix originalCanvasMatrix;

        /// <summary>
        /// Inverse of the original parent matrix
        /// </summary>
        private SKMatrix inverseCameraMatrix;

        /// <summary>
        /// Original screen rect
        /// </summary>
        private SKRect originalScreenRect;

        /// <summary>
        /// Raised when the animation starts playing or is refreshed
        /// </summary>
        public event Action Invalidated;

        /// <summary>
        /// Raised when the animation is finished
        /// </summary>
        public event Action Settled;

        /// <summary>
        /// Raised in every animation frame. Number of frame and total number of frames as parameter
        /// </summary>
        public event Action<int, int> Progress;

        /// <summary>
        /// Finish notification
        /// </summary>
        public event Action Finished;

        /// <summary>
        /// Point around which the rotation animation will be performed
        /// </summary>
        private SKPoint rotationPoint = SKPoint.Empty;

        /// <summary>
        /// Animation length in frames
        /// </summary>
        private int framesLength = 400;

        /// <summary>
        /// Number of milliseconds between every two frames
        /// </summary>
        private int interval = 50;

        /// <summary>
        /// Value that indicates the animation is not playing
        /// </summary>
        private bool isSettled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewAnimator"/> class
        /// </summary>
        /// <param name="canvas">Element involved in the animation</param>
        public ViewAnimator(SvgElement2 canvas)
        {
            this.canvas = canvas;
            // Each new animator starts from the shared default length of 400 frames. Any Add call
            // can only lengthen it from there.
            framesLength = defaultFramesLength;
        }

        /// <summary>
        /// Asks for wether the translation movement is defined for this animation
        /// </summary>
        /// <returns>True if it's defined</returns>
        public bool HasZoom()
        {
            return this.moveInfo != null;
        }

        /// <summary>
        /// Asks wether the scale is defined or not
        /// </summary>
        /// <returns>True if it's defined</returns>
        public bool HasScale()
        {
            return this.zoomInfo != null;
        }

        /// <summary>
        /// Asks wether the rotation is defined or not
        /// </summary>
        /// <returns>True if it's defined</returns>
        public bool HasRotate()
        {
            return this.rotateInfo != null;
        }

        /// <summary>
        /// Asks wether there are animations defined
        /// </summary>
        /// <returns>True if there are no animations</returns>
        public bool IsIdle()
        {
            return !HasZoom() && !HasScale() && !HasRotate();
        }


        /// <summary>
        /// Gets the number of frames of the animation
        /// </summary>
        /// <returns>Number of frames of the animation</returns>
        public int GetDuration() { return this.framesLength; }

        /// <summary>
        /// Defines the milliseconds between every two frames
        /// </summary>
        /// <param name="interval">Number of milliseconds between every two frames</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator WithInterval(int interval)
        {
            this.interval = interval;
            return this;
        }

        /// <summary>
        /// Defines the number of frames of the animation and the milliseconds between every two frames
        /// </summary>
        /// <param name="framesLength">Number of frames of the animation</param>
        /// <param name="interval">Number of milliseconds between every two frames</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator WithTiming(int framesLength, int interval)
        {
            // The length is clamped to at least one frame, so a zero or negative request still
            // gives a finite animation that ends on its first applied frame.
            framesLength = Math.Max(1, framesLength);
            this.interval = interval;
            this.framesLength = framesLength;
            // Only the tweens already defined are re-ranged. A tween added after this call keeps
            // its own start and end frames.
            if (HasZoom())
            {
                this.moveInfo.SetRange(framesLength, interval);
            }

            if (HasScale())
            {
                this.zoomInfo.SetRange(framesLength, interval);
            }

            if (HasRotate())
            {
                this.rotateInfo.SetRange(framesLength, interval);
            }
            return this;
        }

        private static BezierEasingBase GetDefaultEasing()
        {
            return BezierEasingBase.Ease();
        }

        /// <summary>
        /// Defines the target animation screen coordinates, and the animation length in frames
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="xPoint">Target screen X coordinate of the animation</param>
        /// <param name="yPoint">Target screen Y coordinate of the animation</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddZoom(float xPoint, float yPoint)
        {
            return AddZoom(xPoint, yPoint, 0, framesLength, GetDefaultEasing());
        }

        /// <summary>
        /// Defines the target animation screen coordinates, and the animation length in frames
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="xPoint">Target Screen X coordinate of the animation</param>
        /// <param name="yPoint">Target Screen Y coordinate of the animation</param>
        /// <param name="endFrame">The target frame of the animation movement</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddZoom(float xPoint, float yPoint, int endFrame)
        {
            return AddZoom(xPoint, yPoint, 0, endFrame, GetDefaultEasing());
        }

        /// <summary>
        /// Defines the target animation screen coordinates, the animation length in frames
        /// and the easing of the movement.
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="xPoint">Target screen X coordinate of the animation</param>
        /// <param name="yPoint">Target screen Y coordinate of the animation</param>
        /// <param name="startFrame">The starting frame of the animation movement</param>
        /// <param name="endFrame">The target frame of the animation movement</param>
        /// <param name="easing">Easing of the movement</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddZoom(float xPoint, float yPoint, int startFrame, int endFrame, BezierEasingBase easing)
        {
            var targetCoord = new SKPoint(xPoint, yPoint);

            // The start point is the element's clipped bounds at the time the tween is defined,
            // not when it is played.
            var originalScreenRect = canvas.GetClippedBounds();
            var originalCameraPoint = new SKPoint(originalScreenRect.Left, originalScreenRect.Top);

            this.moveInfo = new LinearSegment(startFrame, endFrame, easing, originalCameraPoint, targetCoord);
            // The length only grows, to cover the latest end of any tween. Adding a shorter tween
            // never shortens an animation that is already defined.
            this.framesLength = Math.Max(this.framesLength, moveInfo.End);
            return this;
        }

        /// <summary>
        /// Defines the target animation scale factors, and the animation length in frames
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="xFactor">Target horizontal scale factor of the animation</param>
        /// <param name="yFactor">Target vertical scale factor of the animation</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddScale(float xFactor, float yFactor)
        {
            return AddScale(xFactor, yFactor, 0, framesLength, GetDefaultEasing());
        }

        /// <summary>
        /// Defines the target animation scale factors, and the animation length in frames
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="xFactor">Target horizontal scale factor of the animation</param>
        /// <param name="yFactor">Target vertical scale factor of the animation</param>
        /// <param name="endFrame">The target frame of the scale animation</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddScale(float xFactor, float yFactor, int endFrame)
        {
            return AddScale(xFactor, yFactor, 0, endFrame, GetDefaultEasing());
        }

        /// <summary>
        /// Defines the target animation scale factors, the animation length in frames and the easing
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="xFactor">Target horizontal scale factor of the animation</param>
        /// <param name="yFactor">Target vertical scale factor of the animation</param>
        /// <param name="startFrame">The starting frame of the scale animation</param>
        /// <param name="endFrame">The target frame of the scale animation</param>
        /// <param name="easing">Easing of the scale</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddScale(float xFactor, float yFactor, int startFrame, int endFrame, BezierEasingBase easing)
        {
            var magnitude = new SKPoint(xFactor, yFactor);
            // Scale always starts from the unscaled factor of 1 on both axes and goes to the
            // requested factors.
            var originalMagnitude = new SKPoint(1f, 1f);

            this.zoomInfo = new PointTween(startFrame, endFrame, easing, originalMagnitude, magnitude);
            this.framesLength = Math.Max(this.framesLength, zoomInfo.End);
            return this;
        }

        /// <summary>
        /// Defines the target animation rotation angle in degrees, and the animation length in frames
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="angleInDegrees">Target rotation angle of the animation</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddRotate(float angleInDegrees)
        {
            return AddRotate(angleInDegrees, 0, framesLength, UnsetPivot, GetDefaultEasing());
        }

        /// <summary>
        /// Defines the target animation rotation angle in degrees, and the animation length in frames
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="angleInDegrees">Target rotation angle of the animation</param>
        /// <param name="endFrame">The target frame of the rotation angle animation</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddRotate(float angleInDegrees, int endFrame)
        {
            return AddRotate(angleInDegrees, 0, endFrame, UnsetPivot, GetDefaultEasing());
        }

        /// <summary>
        /// Defines the target animation rotation angle in degrees, the animation length in frames, and the center of the rotation
        /// The animations are not performed here, they are only defined
        /// </summary>
        /// <param name="angleInDegrees">Target rotation angle of the animation</param>
        /// <param name="startFrame">The starting frame of the rotation angle animation</param>
        /// <param name="endFrame">The target frame of the rotation angle animation</param>
        /// <param name="rotationCenterScreen">The center of the rotation</param>
        /// <param name="easing">Easing of the rotation</param>
        /// <returns>Self instance of <see cref="ViewAnimator"/> to chain calls</returns>
        public ViewAnimator AddRotate(float angleInDegrees, int startFrame, int endFrame, SKPoint rotationCenterScreen, BezierEasingBase easing)
        {
            // The pivot is stored per animator, so a later AddRotate replaces the pivot of an
            // earlier one.
            this.rotationPoint = rotationCenterScreen;
            // Rotation always starts at 0 degrees, so the angle is relative to the element's
            // current orientation.
            this.rotateInfo = new FloatTween(startFrame, endFrame, easing, 0f, angleInDegrees);
            this.framesLength = Math.Max(this.framesLength, rotateInfo.End);
            return this;
        }

        /// <summary>
        /// Plays the animation with a new scheduler
        /// </summary>
        public void PlayNew()
        {
            AnimationScheduler scheduler = new AnimationScheduler();
            scheduler.SetInterval(interval);
            Play(scheduler);
        }

        /// <summary>
        /// Plays the animation with the given scheduler
        /// </summary>
        /// <param name="animator">Scheduler in charge of playing the animations</param>
        public void Play(AnimationScheduler animator)
        {
            animator.Add(this);
            animator.Start();
        }

        /// <summary>
        /// Stores the original values before the animation starts
        /// </summary>
        public void PrepareFrame()
        {
            // With no tweens and no Invalidated subscriber there is nothing to capture, so the
            // original matrices are left as they were and the animator stays settled.
            if (IsIdle() && Invalidated == null)
            {
                return;
            }
            isSettled = false;
            this.originalScreenRect = canvas.GetClippedBounds();
            this.originalCanvasMatrix = canvas.Style.GetTransform();

            if (canvas.HasParent())
            {
                // The parent's computed matrix acts as the camera. Without a parent, identity is
                // used so the camera terms below have no effect.
                originalCameraMatrix = canvas.Parent.ComputedStyle.GetTransform();
            }
            else
            {
                originalCameraMatrix = SKMatrix.CreateIdentity();
            }
            // The inverse is kept so that a screen-space move can be taken back into the parent's
            // space when the frame is applied.
            inverseCameraMatrix = originalCameraMatrix.Invert();

            if (this.moveInfo != null)
            {
                this.moveInfo.SetEnd(interval);
            }
            if (this.zoomInfo != null)
            {
                this.zoomInfo.SetEnd(interval);
            }
            if (this.rotateInfo != null)
            {
                this.rotateInfo.SetEnd(interval);
            }

            Invalidated?.Invoke();
        }

        /// <summary>
        /// Method that performs the animation of a given frame number
        /// </summary>
        /// <param name="number">Number of the animation frame</param>
        public void ApplyProgress(int number)
        {
            // Frames past the end are ignored only once the animator has settled. An unsettled
            // animator still applies them. A settled animator with no tweens applies no frame.
            if (isSettled && (number > framesLength || IsIdle()))
            {
                return;
            }

            SKMatrix moveMatrix = SKMatrix.CreateIdentity();
            // Example of the scale step: with bounds 10,20 to 110,70 and factor 2,2, the rect
            // becomes 10,20 to 210,120. The left and top edges stay fixed.
            SKPoint originalPoint = new SKPoint(originalScreenRect.Left, originalScreenRect.Top);
            SKRect newRegionScreen = new SKRect(
                    originalScreenRect.Left,
                    originalScreenRect.Top,
                    originalScreenRect.Right,
                    originalScreenRect.Bottom);
            // scaling is evaluated before translation
            if (HasScale() && this.zoomInfo.IsActiveAt(number))
            {
                SKPoint newRecFactor = this.zoomInfo.PointAtWithPoint(number, new SKPoint(originalPoint.X, originalPoint.Y));

                moveMatrix = this.zoomInfo.ApplyTranslationAt(moveMatrix, number, new SKPoint(originalPoint.X, originalPoint.Y));
                newRegionScreen = new SKRect(
                    newRegionScreen.Left,
                    newRegionScreen.Top,
                    newRegionScreen.Left + (newRegionScreen.Width) * newRecFactor.X,
                    newRegionScreen.Top + newRegionScreen.Height * newRecFactor.Y);
            }

            // The translation runs after the scale, so it shifts the already scaled rect by the
            // tween's point.
            if (HasZoom() && this.moveInfo.IsActiveAt(number))
            {
                SKPoint newpoi = this.moveInfo.PointAt(number);

                moveMatrix = this.moveInfo.TransformAt(moveMatrix, number);
                originalPoint = new SKPoint(
                    originalPoint.X + newpoi.X,
                    originalPoint.Y + newpoi.Y);
                newRegionScreen = new SKRect(
                    newRegionScreen.Left + newpoi.X,
                    newRegionScreen.Top + newpoi.Y,
                    newRegionScreen.Right + newpoi.X,
                    newRegionScreen.Bottom + newpoi.Y);

            }

            if (this.HasRotate() && this.rotateInfo.IsActiveAt(number))
            {
                SKPoint tempRotationPoint = rotationPoint;
                // The UnsetPivot sentinel means the pivot is the centre of the rect after scale
                // and move. Example: a rect of 10,20 to 210,120 rotates about 110,70, so the pivot
                // follows the element.
                if (rotationPoint.Equals(UnsetPivot))
                {
                    tempRotationPoint = new SKPoint(newRegionScreen.MidX, newRegionScreen.MidY);
                }

                this.rotateInfo.ValueAtWithPoint(number, tempRotationPoint);
                moveMatrix = rotateInfo.ApplyScaleAt(moveMatrix, number, tempRotationPoint);
            }
            #region transform matrix calculation

            // set the element matrix
            var newCanvasRectangle = MatrixHelper.CopyMatrix(originalCanvasMatrix);

            // Together with the next lines this builds inverse camera × move × camera × original
            // element matrix. The move matrix, built in screen space, is applied in the parent's
            // space on top of the element's original transform.
            var initialToScreenMat = MatrixHelper.CopyMatrix(inverseCameraMatrix);
            initialToScreenMat = initialToScreenMat.PreConcat(moveMatrix);
            initialToScreenMat = initialToScreenMat.PreConcat(originalCameraMatrix);
            newCanvasRectangle = newCanvasRectangle.PostConcat(initialToScreenMat);
            canvas.Style.Transform = newCanvasRectangle;

            // set the computed matrix
            var newCameraMat = MatrixHelper.CopyMatrix(originalCameraMatrix);
            newCameraMat = newCameraMat.PreConcat(newCanvasRectangle);
            canvas.ComputedStyle.Transform = newCameraMat;
            #endregion
            Progress?.Invoke(number, framesLength);

            // Settled is raised before isSettled is set, so Settled handlers still see IsSettled()
            // return false.
            if (number >= framesLength)
            {
                StopPlayingAnimation();
            }
        }

        /// <summary>
        /// Executed when the animation is finished
        /// </summary>
        private void StopPlayingAnimation()
        {
            Settled?.Invoke();
            isSettled = true;
        }

        /// <summary>
        /// Marks the animation as settled and raises the invalidation
        /// </summary>
        public void Refresh()
        {
            // Refresh marks the animator as settled without raising Settled, so cancelled
            // animations never report completion.
            isSettled = true;
            Invalidated?.Invoke();
        }

        /// <summary>
        /// Asks wether the animation is settled
        /// </summary>
        /// <returns>True if the animation is not playing</returns>
        public bool IsSettled()
        {
            return isSettled;
        }

        /// <summary>
        /// Default animation length in frames
        /// </summary>
        private static int defaultFramesLength = 400;

        /// <summary>
        /// Default value for rotation point indicating the animation must take the center of the region screen
        /// </summary>
        public static SKPoint UnsetPivot = new SKPoint(float.MaxValue, float.MaxValue);
    }

    /// <summary>
    /// Scheduler that plays a set of animations with a timer
    /// </summary>
    class AnimationScheduler
    {
        /// <summary>
        /// Animations with the elapsed time at which they were added
        /// </summary>
        private Dictionary<ViewAnimator, int> animations;

        /// <summary>
        /// Timer that handles the frames of the animations
        /// </summary>
        private Timer refreshLimitTimer;

        /// <summary>
        /// Elapsed time of the animation progress
        /// </summary>
        private int currentAnimationLength;

        /// <summary>
        /// Iteration of counts of the animations
        /// </summary>
        private int animationIteration;

        /// <summary>
        /// Action executed at the beginning before all animation started
        /// </summary>
        private Action beforePlayAnimationAction;

        /// <summary>
        /// Action executed at the end after all animations are finished
        /// </summary>
        private Action afterPlayAnimationAction;

        /// <summary>
        /// Action to be executed at every frame with animation progress and animation length as parameter
        /// </summary>
        private Action<int, int> animationStep;

        /// <summary>
        /// Action executed when the animations are cancelled
        /// </summary>
        private Action stopAnimationAction;

        public Action OnStarted
        {
            get { return beforePlayAnimationAction; }
            set { beforePlayAnimationAction = value; }
        }

        public Action OnCompleted
        {
            get { return afterPlayAnimationAction; }
            set { afterPlayAnimationAction = value; }
        }

        public Action<int, int> OnProgress
        {
            get { return animationStep; }
            set { animationStep = value; }
        }

        public Action OnStopped
        {
            get { return stopAnimationAction; }
            set { stopAnimationAction = value; }
        }

        /// <summary>
        /// Maximum length of any animation defined
        /// </summary>
        private int maxAnimationLength = 400;

        /// <summary>
        /// Value that indicates the animations are not playing
        /// </summary>
        private bool isHoldingAnimation = true;

        /// <summary>
        /// Interval between frames
        /// </summary>
        private int intervalMillisecond = 50;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnimationScheduler"/> class
        /// </summary>
        public AnimationScheduler()
        {
            animations = new Dictionary<ViewAnimator, int>();
            refreshLimitTimer = new Timer();
            refreshLimitTimer.Tick += OnTickRefreshLimitTimer;
            maxAnimationLength = defaultMaxAnimationLength;
        }

        /// <summary>
        /// Method executed at every frame at the timer event
        /// </summary>
        /// <param name="sender">Object that fires the event</param>
        /// <param name="e">Empty args</param>
        private void OnTickRefreshLimitTimer(object sender, EventArgs e)
        {
            // The timer is stopped on each tick and restarted only after the frame is done. Slow
            // frames therefore delay the next tick instead of queueing ticks.
            refreshLimitTimer.Stop();
            this.PlayProgress();
        }

        /// <summary>
        /// Adds an animation to this scheduler
        /// </summary>
        /// <param name="animation">Animation to be added</param>
        /// <returns>Self instance to maintian chain calls</returns>
        public AnimationScheduler Add(ViewAnimator animation)
        {
            // Adding the same animator twice has no effect. Its first offset and interval are
            // kept.
            if (!animations.ContainsKey(animation))
            {
                animation.WithInterval(intervalMillisecond);
                // The value stored is the elapsed time at which the animator was added. It is
                // subtracted later, so a late animator begins at its own frame 1.
                animations.Add(animation, currentAnimationLength);
                // The overall length includes the start offset. Example: an animator of 400 added
                // at 150 gives a length of at least 550.
                maxAnimationLength = Math.Max(maxAnimationLength, animation.GetDuration() + currentAnimationLength);
                // An animator added while playing is prepared at once, because Start will not run
                // again for it.
                if (!isHoldingAnimation)
                {
                    animation.PrepareFrame();
                }
            }
            return this;
        }

        /// <summary>
        /// Defines the interval between frames of all the animations of this scheduler
        /// </summary>
        /// <param name="milliseconds">Milliseconds between frames</param>
        /// <returns>Self instance to maintain chain calls</returns>
        public AnimationScheduler SetInterval(int milliseconds)
        {
            intervalMillisecond = milliseconds;
            foreach (ViewAnimator currAnim in animations.Keys)
            {
                currAnim.WithInterval(milliseconds);
            }
            return this;
        }

        /// <summary>
        /// Starts playing the animations, no action is performed if they are already playing
        /// </summary>
        public void Start()
        {
            // Calling Start while already playing does nothing and does not reset progress.
            if (!isHoldingAnimation)
            {
                return;
            }

            // The length is recomputed from the current animators' durations only. Any earlier
            // maximum, including the default, is discarded.
            maxAnimationLength = 0;
            currentAnimationLength = 0;
            foreach (ViewAnimator anim in new List<ViewAnimator>(animations.Keys))
            {
                animations[anim] = 0;
            }
            isHoldingAnimation = false;
            foreach (ViewAnimator anim in animations.Keys)
            {
                maxAnimationLength = Math.Max(maxAnimationLength, anim.GetDuration());
                anim.PrepareFrame();
            }

            OnStarted?.Invoke();

            PlayNextAnimationSegment();
        }

        /// <summary>
        /// Starts playing the animation timer
        /// </summary>
        private void PlayNextAnimationSegment()
        {
            if (isHoldingAnimation)
            {
                return;
            }
            refreshLimitTimer.Interval = intervalMillisecond;
            refreshLimitTimer.Start();
        }

        /// <summary>
        /// Method called at every new frame to indicate that this animation has progressed one frame, then plays the next frame
        /// </summary>
        private void PlayProgress()
        {
            animationIteration++;
            // Elapsed time grows by one interval per tick, and that value minus the start offset
            // is passed to ApplyProgress as the frame number. Example: with an interval of 50 and
            // an offset of 0, the third tick passes 150.
            currentAnimationLength += intervalMillisecond;
            // The loop iterates over a copy because settled animators are removed from the live
            // dictionary inside it.
            Dictionary<ViewAnimator, int> tempKeyValues = new Dictionary<ViewAnimator, int>(animations);
            foreach (ViewAnimator anim in tempKeyValues.Keys)
            {
                int animationNextFrame = currentAnimationLength - animations[anim];
                // An animator whose offset is not yet behind the elapsed time is skipped on this
                // tick.
                if (animationNextFrame > 0)
                {
                    anim.ApplyProgress(animationNextFrame);
                    if (anim.IsSettled())
                    {
                        // Settled animators are dropped so they receive no further frames in this
                        // run.
                        animations.Remove(anim);
                    }
                }
            }

            OnProgress?.Invoke(currentAnimationLength, maxAnimationLength);

            // Playing ends when the elapsed time reaches the longest length. The timer is not
            // restarted, and Start may be called again afterwards.
            if (currentAnimationLength >= maxAnimationLength)
            {
                OnCompleted?.Invoke();
                isHoldingAnimation = true;
            }
            else
            {
                PlayNextAnimationSegment();
            }
        }

        /// <summary>
        /// Stops all the animations and clears them
        /// </summary>
        public void Cancel()
        {
            // The holding flag is set before the timer stops, so PlayNextAnimationSegment will not
            // restart it.
            isHoldingAnimation = true;
            refreshLimitTimer.Stop();
            // Each animator is refreshed before OnStopped runs and before the list is cleared, so
            // handlers observe settled animators.
            foreach (ViewAnimator anim in animations.Keys)
            {
                anim.Refresh();
            }
            OnStopped?.Invoke();
            animations.Clear();
        }

        /// <summary>
        /// Asks wether the animations are performing or not
        /// </summary>
        /// <returns>True if the animations are stopped, false instead</returns>
        public bool IsIdle()
        {
            return isHoldingAnimation;
        }

        /// <summary>
        /// Frees the timer
        /// </summary>
        public void ReleaseTimer()
        {
            // The null check makes repeated releases harmless.
            if (refreshLimitTimer != null)
            {
                refreshLimitTimer.Dispose();
                refreshLimitTimer = null;
            }
        }

        /// <summary>
        /// Default animation length if there are not any defined
        /// </summary>
        private static int defaultMaxAnimationLength = 400;
    }
}
