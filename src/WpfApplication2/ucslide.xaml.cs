/*
 * Page-indicator dots. The current dot is 14 wide and the others are 5. PositionTo runs one reused
 * storyboard that shrinks the previous dot and widens the new one over 350 ms. A request made
 * while an animation runs is stored in _backindex. On completion, the control moves to it if it
 * differs from the dot just reached, so only the latest request is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WpfApplication2
{
    /// <summary>
    /// Interaction logic for ucSlide.xaml
    /// </summary>
    public partial class ucSlide : UserControl
    {
        int _index;
        int _lastindex;
        int _backindex;
        /// <summary>
        /// Each dot sits in a 22-wide cell, so three dots make the row 66 wide.
        /// </summary>
        const int ITEM_WIDTH = 22;
        List<Border> borders = new List<Border>();

        public int Index { get { return _index; } set { _index = value; } }
        public ucSlide()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(UcSlide_Loaded);
        }
        private void UcSlide_Loaded(object sender, RoutedEventArgs e)
        {
            // The control defaults to three dots only if SetCount has not already built some.
            if (borders.Count == 0)
            {
                SetCount(3);
            }
        }

        public void SetCount(int count)
        {
            sproot.Children.Clear();
            borders.Clear();
            for (int i = 0; i < count; i++)
            {
                Border cell = new Border() { Width = ITEM_WIDTH};
                // A 5×5 dot with corner radius 2.5 is round. The first dot starts wide to mark
                // index 0.
                Border dot = new Border() { CornerRadius=new CornerRadius(2.5),Background=Brushes.White,Width=5,Height=5 };
                if (i == 0)
                {
                    dot.Width = 14;
                }
                cell.Child = dot;
                sproot.Children.Add(cell);

                borders.Add(dot);

            }
            // All indexes reset to 0 to match the wide first dot.
            _index = _backindex = _lastindex = 0;
            sproot.Width = ITEM_WIDTH * count;
            this.UpdateLayout();

        }
        public void PositionTo(int index)
        {
            // Out-of-range requests are ignored.
            if (index < 0 || index >= borders.Count)
            {
                return;
            }
            // The latest request is recorded even when an animation is running.
            _backindex = index;
            
            if (isrunning)
            {
                return;
            }
            isrunning = true;
            

            _index = index;
            Border lastbor = borders[_lastindex];
            Border newbor = borders[_index];
            // The storyboard is built once. Its animations target the names "oldbor" and "newbor",
            // which are re-pointed to the current dots on every call.
            if(storyBoard==null)
            {
                storyBoard = new Storyboard();

                DoubleAnimation widthAnimation = new DoubleAnimation();
                widthAnimation.From = 14;
                widthAnimation.To = 5;

                widthAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(350));

                Storyboard.SetTargetName(widthAnimation, "oldbor");
                Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(Border.WidthProperty));
                storyBoard.Children.Add(widthAnimation);


                widthAnimation = new DoubleAnimation();
                widthAnimation.From = 5;
                widthAnimation.To = 14;
                widthAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(350));
                Storyboard.SetTargetName(widthAnimation, "newbor");
                Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(Border.WidthProperty));
                storyBoard.Children.Add(widthAnimation);
                // With Stop, the animated widths are released at the end, so the local widths set
                // below take effect: 5 for the old dot and 14 for the new one.
                storyBoard.FillBehavior = FillBehavior.Stop;
                storyBoard.Completed += StoryBoard_Completed;

            }
            lastbor.Width = 5;
            newbor.Width = 14;

            // RegisterName throws on a name that is already registered, so the previous bindings
            // are removed first.
            if (this.FindName("oldbor") != null)
            {
                this.UnregisterName("oldbor");
            }
            if (this.FindName("newbor") != null)
            {
                this.UnregisterName("newbor");
            }


            this.RegisterName("oldbor", lastbor);
            this.RegisterName("newbor", newbor);

            // Names are resolved in this control's name scope, and the storyboard is started as
            // controllable.
            storyBoard.Begin(this, true);



        }

        private void StoryBoard_Completed(object sender, EventArgs e)
        {
            // If PositionTo(1) runs and PositionTo(2) arrives during the animation, then when it
            // ends _backindex is 2 and _index is 1, so the control moves on to 2.
            _lastindex = _index;
            isrunning = false;
            if (_backindex != _index)
            {
                this.PositionTo(_backindex);
            }
        }
        bool isrunning = false;
        Storyboard storyBoard;

    }
}
