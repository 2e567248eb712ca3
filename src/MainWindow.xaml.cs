/*
 * Simulates three lifts serving four floors, with each lift kept in a parallel set of fields: a
 * moving flag, a door-open flag, a floor, a direction and a queue of floors. Hall calls go through
 * LiftCall and in-lift choices go through the LiftNSelect methods; each either opens a lift's
 * doors or adds a floor to a queue. Every half second MovementCheck_Tick orders each queue by
 * direction, then LiftLoop sends each lift that is neither moving nor open to the head of its
 * queue. When the animation completes, the lift's doors open and its direction is updated, and a
 * 2-second door timer closes them so the next tick can dispatch again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Lift_Simulator
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The lift rectangle's fill shows its door state: this colour while open, DoorClosedColour
        /// otherwise.
        /// </summary>
        private static readonly Color DoorOpenColour = Color.FromRgb(102, 255, 178);
        private static readonly Color DoorClosedColour = Color.FromRgb(244, 244, 245);

        /// <summary>
        /// Each door timer is stopped inside its own Tick handler, so it fires once, 2 seconds
        /// after each Start.
        /// </summary>
        public DispatcherTimer Lift1Doors = new DispatcherTimer();
        public DispatcherTimer Lift2Doors = new DispatcherTimer();
        public DispatcherTimer Lift3Doors = new DispatcherTimer();

        public bool Lift1Moving = false;
        public bool Lift1Open = false;
        /// <summary>
        /// Set to the destination as soon as a move starts, so while Lift1Moving is true it holds
        /// the target floor, not the floor the lift is passing.
        /// </summary>
        public int Lift1Floor = 1;
        /// <summary>
        /// 1 means up, -1 down and 0 idle; it chooses the queue order in MovementCheck_Tick and
        /// gates calls in Lift1Accepts.
        /// </summary>
        public int Lift1Direction = 0;
        /// <summary>
        /// Floors waiting to be served; LiftLoop takes and removes the element at index 0.
        /// </summary>
        public List<int> Lift1List = new List<int>();

        public bool Lift2Moving = false;
        public bool Lift2Open = false;
        public int Lift2Floor = 1;
        public int Lift2Direction = 0;
        public List<int> Lift2List = new List<int>();

        public bool Lift3Moving = false;
        public bool Lift3Open = false;
        public int Lift3Floor = 1;
        public int Lift3Direction = 0;
        public List<int> Lift3List = new List<int>();

        public MainWindow()
        {
            InitializeComponent();
            // Only a local variable holds this timer; it keeps ticking every 0.5 s for the
            // window's lifetime.
            DispatcherTimer MovementCheck = new DispatcherTimer();
            MovementCheck.Tick += new EventHandler(MovementCheck_Tick);
            MovementCheck.Interval = TimeSpan.FromSeconds(0.5);
            MovementCheck.Start();

            Lift1Doors.Tick += new EventHandler(Lift1Doors_Tick);
            Lift1Doors.Interval = TimeSpan.FromSeconds(2);
            Lift2Doors.Tick += new EventHandler(Lift2Doors_Tick);
            Lift2Doors.Interval = TimeSpan.FromSeconds(2);
            Lift3Doors.Tick += new EventHandler(Lift3Doors_Tick);
            Lift3Doors.Interval = TimeSpan.FromSeconds(2);
            // Keyboard shortcuts mirror the buttons; see MainWindow_KeyDown.
            this.KeyDown += new System.Windows.Input.KeyEventHandler(MainWindow_KeyDown);
        }

        /// <summary>
        /// Orders each queue so its head is the next stop in the travel direction: going up, [4, 2]
        /// becomes [2, 4]; going down, [1, 3] becomes [3, 1]. An idle lift keeps its floors in the
        /// order they were added.
        /// </summary>
        private void MovementCheck_Tick(object sender, EventArgs e)
        {
            if (Lift1Direction > 0)
            {
                Lift1List.Sort();
            }
            else if (Lift1Direction < 0)
            {
                Lift1List.Sort();
                Lift1List.Reverse();
            }
            if (Lift2Direction > 0)
            {
                Lift2List.Sort();
            }
            else if (Lift2Direction < 0)
            {
                Lift2List.Sort();
                Lift2List.Reverse();
            }
            if (Lift3Direction > 0)
            {
                Lift3List.Sort();
            }
            else if (Lift3Direction < 0)
            {
                Lift3List.Sort();
                Lift3List.Reverse();
            }
            // Dispatch runs after sorting so each lift takes the head of its reordered queue.
            LiftLoop();
        }

        // Adds a fresh translation to the lift's transform group and animates it by 100 px per floor.
        private void AnimateLift(Rectangle Lift, int Floor, int CurrentFloor, EventHandler Completed)
        {
            // The lift's RenderTransform must already be a TransformGroup; otherwise the cast
            // yields null and the Add below throws.
            TransformGroup group = Lift.RenderTransform as TransformGroup;
            TranslateTransform translate = new TranslateTransform();
            // Each move adds another translation, and the group sums them, so this offset is
            // measured from where earlier moves left the lift.
            group.Children.Add(translate);

            DoubleAnimation animation = new DoubleAnimation();
            // Negative Y moves up the screen by 100 px per floor, at one second per floor: from
            // floor 1 to 3, To is -200 and the move takes 2 s.
            animation.To = (Floor - CurrentFloor) * -100;
            animation.Duration = TimeSpan.FromSeconds(Math.Abs(Floor - CurrentFloor));
            animation.EasingFunction = new SineEase();
            animation.Completed += Completed;
            translate.BeginAnimation(TranslateTransform.YProperty, animation);
        }

        public void Lift1Control(int Floor, int CurrentFloor)
        {
            AnimateLift(Lift1, Floor, CurrentFloor, TranslateLift1_Completed);
            // Any target that is not above the current floor counts as down.
            Lift1Direction = Floor > CurrentFloor ? 1 : -1;
            Lift1Floor = Floor;
            Lift1Moving = true;
        }

        public void Lift2Control(int Floor, int CurrentFloor)
        {
            AnimateLift(Lift2, Floor, CurrentFloor, TranslateLift2_Completed);
            Lift2Direction = Floor > CurrentFloor ? 1 : -1;
            Lift2Floor = Floor;
            Lift2Moving = true;
        }

        public void Lift3Control(int Floor, int CurrentFloor)
        {
            AnimateLift(Lift3, Floor, CurrentFloor, TranslateLift3_Completed);
            Lift3Direction = Floor > CurrentFloor ? 1 : -1;
            Lift3Floor = Floor;
            Lift3Moving = true;
        }

        /// <summary>
        /// Clearing Lift1Moving must come first, because Lift1Door does nothing while it is true.
        /// At floor 1 the lift turns up and at floor 4 it turns down; elsewhere it keeps its
        /// direction, and an empty queue makes it idle.
        /// </summary>
        private void TranslateLift1_Completed(object sender, EventArgs e)
        {
            Lift1Moving = false;
            Lift1Door();
            if (Lift1Floor == 1)
            {
                Lift1Direction = 1;
            }
            else if (Lift1Floor == 4)
            {
                Lift1Direction = -1;
            }
            if (Lift1List.Count == 0)
            {
                Lift1Direction = 0;
            }
        }

        private void TranslateLift2_Completed(object sender, EventArgs e)
        {
            Lift2Moving = false;
            Lift2Door();
            if (Lift2Floor == 1)
            {
                Lift2Direction = 1;
            }
            else if (Lift2Floor == 4)
            {
                Lift2Direction = -1;
            }
            if (Lift2List.Count == 0)
            {
                Lift2Direction = 0;
            }
        }

        private void TranslateLift3_Completed(object sender, EventArgs e)
        {
            Lift3Moving = false;
            Lift3Door();
            if (Lift3Floor == 1)
            {
                Lift3Direction = 1;
            }
            else if (Lift3Floor == 4)
            {
                Lift3Direction = -1;
            }
            if (Lift3List.Count == 0)
            {
                Lift3Direction = 0;
            }
        }

        /// <summary>
        /// A lift takes a call only if it is idle or already travelling in the caller's direction,
        /// and only while its doors are closed.
        /// </summary>
        private bool Lift1Accepts(int Direction)
        {
            return (Lift1Direction == 0 || Lift1Direction == Direction) && !Lift1Open;
        }

        private bool Lift2Accepts(int Direction)
        {
            return (Lift2Direction == 0 || Lift2Direction == Direction) && !Lift2Open;
        }

        private bool Lift3Accepts(int Direction)
        {
            return (Lift3Direction == 0 || Lift3Direction == Direction) && !Lift3Open;
        }

        public void LiftCall(int Floor, int Direction)
        {
            // The floor comparison uses LiftNFloor, which is the destination of a moving lift. If
            // the matching lift is still moving, its door call does nothing and the floor is not
            // queued anywhere.
            if ((Lift1Floor == Floor && Lift1Accepts(Direction)) || (Lift2Floor == Floor && Lift2Accepts(Direction)) || (Lift3Floor == Floor && Lift3Accepts(Direction)))
            {
                // A lift already waiting at the floor just opens its doors.
                if (Lift1Floor == Floor && Lift1Accepts(Direction))
                {
                    Lift1Door();
                }
                else if (Lift2Floor == Floor && Lift2Accepts(Direction))
                {
                    Lift2Door();
                }
                else if (Lift3Floor == Floor && Lift3Accepts(Direction))
                {
                    Lift3Door();
                }
            }
            else
            {
                // Otherwise the first lift that is idle or heading the same way takes the call.
                if (Lift1Accepts(Direction))
                {
                    // Lift 1 is tried first, then 2, then 3; if none accepts, the call is not
                    // recorded.
                    Lift1List.Add(Floor);
                }
                else if (Lift2Accepts(Direction))
                {
                    Lift2List.Add(Floor);
                }
                else if (Lift3Accepts(Direction))
                {
                    Lift3List.Add(Floor);
                }
            }
        }

        /// <summary>
        /// Has no effect while the lift is moving; Lift1Open stays true until Lift1Doors_Tick,
        /// which blocks both dispatch in LiftLoop and new calls in Lift1Accepts.
        /// </summary>
        public void Lift1Door()
        {
            if (!Lift1Moving)
            {
                Lift1Doors.Start();
                Lift1Open = true;
                Lift1.Fill = new SolidColorBrush(DoorOpenColour);
            }
        }

        public void Lift2Door()
        {
            if (!Lift2Moving)
            {
                Lift2Doors.Start();
                Lift2Open = true;
                Lift2.Fill = new SolidColorBrush(DoorOpenColour);
            }
        }

        public void Lift3Door()
        {
            if (!Lift3Moving)
            {
                Lift3Doors.Start();
                Lift3Open = true;
                Lift3.Fill = new SolidColorBrush(DoorOpenColour);
            }
        }

        /// <summary>
        /// Stopping the timer makes it a single 2-second delay; once the doors close, the next
        /// MovementCheck tick can dispatch this lift.
        /// </summary>
        private void Lift1Doors_Tick(object sender, EventArgs e)
        {
            Lift1Doors.Stop();
            Lift1Open = false;
            Lift1.Fill = new SolidColorBrush(DoorClosedColour);
        }

        private void Lift2Doors_Tick(object sender, EventArgs e)
        {
            Lift2Doors.Stop();
            Lift2Open = false;
            Lift2.Fill = new SolidColorBrush(DoorClosedColour);
        }

        private void Lift3Doors_Tick(object sender, EventArgs e)
        {
            Lift3Doors.Stop();
            Lift3Open = false;
            Lift3.Fill = new SolidColorBrush(DoorClosedColour);
        }

        /// <summary>
        /// Each lift is checked on its own and starts at most one move per call. A lift with open
        /// doors or a move in progress waits for a later tick.
        /// </summary>
        public void LiftLoop()
        {
            if (Lift1List.Count != 0 && !Lift1Moving && !Lift1Open)
            {
                // Lift1Floor is passed as the starting floor before Lift1Control overwrites it
                // with the target.
                Lift1Control(Lift1List[0], Lift1Floor);
                Lift1List.RemoveAt(0);
            }
            if (Lift2List.Count != 0 && !Lift2Moving && !Lift2Open)
            {
                Lift2Control(Lift2List[0], Lift2Floor);
                Lift2List.RemoveAt(0);
            }
            if (Lift3List.Count != 0 && !Lift3Moving && !Lift3Open)
            {
                Lift3Control(Lift3List[0], Lift3Floor);
                Lift3List.RemoveAt(0);
            }
        }

        // A destination chosen inside a lift: queue it, or open the doors if already there.
        private void Lift1Select(int Floor)
        {
            // While the lift is moving, Lift1Floor is its destination, so choosing that floor goes
            // to Lift1Door, which does nothing until the lift stops.
            if (Lift1Floor != Floor)
            {
                Lift1List.Add(Floor);
            }
            else
            {
                Lift1Door();
            }
        }

        private void Lift2Select(int Floor)
        {
            if (Lift2Floor != Floor)
            {
                Lift2List.Add(Floor);
            }
            else
            {
                Lift2Door();
            }
        }

        private void Lift3Select(int Floor)
        {
            if (Lift3Floor != Floor)
            {
                Lift3List.Add(Floor);
            }
            else
            {
                Lift3Door();
            }
        }

        /// <summary>
        /// Each in-lift button selects one fixed floor for one lift.
        /// </summary>
        private void Lift1Floor1_Click(object sender, RoutedEventArgs e)
        {
            Lift1Select(1);
        }

        private void Lift1Floor2_Click(object sender, RoutedEventArgs e)
        {
            Lift1Select(2);
        }

        private void Lift1Floor3_Click(object sender, RoutedEventArgs e)
        {
            Lift1Select(3);
        }

        private void Lift1Floor4_Click(object sender, RoutedEventArgs e)
        {
            Lift1Select(4);
        }

        private void Lift2Floor1_Click(object sender, RoutedEventArgs e)
        {
            Lift2Select(1);
        }

        private void Lift2Floor2_Click(object sender, RoutedEventArgs e)
        {
            Lift2Select(2);
        }

        private void Lift2Floor3_Click(object sender, RoutedEventArgs e)
        {
            Lift2Select(3);
        }

        private void Lift2Floor4_Click(object sender, RoutedEventArgs e)
        {
            Lift2Select(4);
        }

        private void Lift3Floor1_Click(object sender, RoutedEventArgs e)
        {
            Lift3Select(1);
        }

        private void Lift3Floor2_Click(object sender, RoutedEventArgs e)
        {
            Lift3Select(2);
        }

        private void Lift3Floor3_Click(object sender, RoutedEventArgs e)
        {
            Lift3Select(3);
        }

        private void Lift3Floor4_Click(object sender, RoutedEventArgs e)
        {
            Lift3Select(4);
        }

        /// <summary>
        /// Floor 1 has only an up call and floor 4 only a down call; the direction argument is 1
        /// for up and -1 for down.
        /// </summary>
        private void Floor1CallUp_Click(object sender, RoutedEventArgs e)
        {
            LiftCall(1, 1);
        }

        private void Floor2CallDown_Click(object sender, RoutedEventArgs e)
        {
            LiftCall(2, -1);
        }

        private void Floor2CallUp_Click(object sender, RoutedEventArgs e)
        {
            LiftCall(2, 1);
        }

        private void Floor3CallDown_Click(object sender, RoutedEventArgs e)
        {
            LiftCall(3, -1);
        }

        private void Floor3CallUp_Click(object sender, RoutedEventArgs e)
        {
            LiftCall(3, 1);
        }

        private void Floor4CallDown_Click(object sender, RoutedEventArgs e)
        {
            LiftCall(4, -1);
        }

        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // A to F choose floors 1 to 4 in lift 1, G to K in lift 2, and L, Q, W and E in lift
            // 3; R to O are the six hall calls in button order. Any other key is ignored.
            switch (e.Key)
            {
                case Key.A: Lift1Select(1); break;
                case Key.S: Lift1Select(2); break;
                case Key.D: Lift1Select(3); break;
                case Key.F: Lift1Select(4); break;
                case Key.G: Lift2Select(1); break;
                case Key.H: Lift2Select(2); break;
                case Key.J: Lift2Select(3); break;
                case Key.K: Lift2Select(4); break;
                case Key.L: Lift3Select(1); break;
                case Key.Q: Lift3Select(2); break;
                case Key.W: Lift3Select(3); break;
                case Key.E: Lift3Select(4); break;
                case Key.R: LiftCall(1, 1); break;
                case Key.T: LiftCall(2, -1); break;
                case Key.Y: LiftCall(2, 1); break;
                case Key.U: LiftCall(3, -1); break;
                case Key.I: LiftCall(3, 1); break;
                case Key.O: LiftCall(4, -1); break;
            }
        }
    }
}
