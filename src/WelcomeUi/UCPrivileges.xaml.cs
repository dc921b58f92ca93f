/*
 * WPF control that shows up to three privilege entries in fixed slots, where each slot is a grid
 * with an image and a text block. UpdateData relies on OnMyPage_load having fetched the
 * storyboards first; if it has not, the exception is caught and logged. The first non-empty update
 * fills the slots and plays the three show animations. Each later update plays
 * Storyboard_UpdatePrivi, whose Completed handler reloads the slots and then plays
 * Storyboard_UpdatePriviEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace WelcomeUi
{
    public partial class UCPrivileges : UserControl
    {
        /// <summary>
        /// Holds the last accepted list. While it is empty, the next update counts as the first.
        /// </summary>
        private List<PriroNia.Data.privigeInfo> lsprivigedata = new List<PriroNia.Data.privigeInfo>();
        public List<Grid> gridPrivilList = new List<Grid>();
        public List<Image> imgPrivilList = new List<Image>();
        public List<TextBlock> tbPrivilList = new List<TextBlock>();

        Storyboard Storyboard_Privil0Show;
        Storyboard Storyboard_Privil1Show;
        Storyboard Storyboard_Privil2Show;
        Storyboard Storyboard_UpdatePrivi;
        Storyboard Storyboard_UpdatePriviEnd;

        public UCPrivileges()
        {
            InitializeComponent();

            // The grid, image and text lists are filled in the same order, so index i refers to
            // one slot in all three.
            gridPrivilList.Add(Privil0);
            gridPrivilList.Add(Privil1);
            gridPrivilList.Add(Privil2);

            imgPrivilList.Add(imgPrivil0);
            imgPrivilList.Add(imgPrivil1);
            imgPrivilList.Add(imgPrivil2);

            tbPrivilList.Add(tbPrivil0);
            tbPrivilList.Add(tbPrivil1);
            tbPrivilList.Add(tbPrivil2);

            // Slots stay hidden until data arrives.
            Privil0.Visibility = Visibility.Hidden;
            Privil1.Visibility = Visibility.Hidden;
            Privil2.Visibility = Visibility.Hidden;

        }

        public void OnMyPage_load()
        {
            this.OnApplyTemplate();
            // FindResource throws if a key is missing from the resources.
            Storyboard_Privil0Show = (Storyboard)this.FindResource("Storyboard_Privil0Show");
            Storyboard_Privil1Show = (Storyboard)this.FindResource("Storyboard_Privil1Show");
            Storyboard_Privil2Show = (Storyboard)this.FindResource("Storyboard_Privil2Show");
            Storyboard_UpdatePrivi = (Storyboard)this.FindResource("Storyboard_UpdatePrivi");
            Storyboard_UpdatePriviEnd = (Storyboard)this.FindResource("Storyboard_UpdatePriviEnd");
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 更新数据 
        /// </summary>
        /// <param name="Infos"></param>
        public void UpdateData(List<PriroNia.Data.privigeInfo> Infos)
        {
            try
            {
                // An empty list leaves the current display unchanged. A null list throws and is
                // logged.
                if (Infos.Count == 0)
                {
                    return;
                }
                // Lists with more than three entries are ignored entirely, so four entries change
                // nothing.
                if (Infos.Count <= 3)
                {
                    // Checked before Clear, because clearing would make every update look like the
                    // first.
                    bool isFirst = lsprivigedata.Count == 0;
                    lsprivigedata.Clear();
                    foreach (var p in Infos)
                    {
                        lsprivigedata.Add(p);
                    }
                    if (isFirst)
                    {
                        //begin显示
                        loadImages();
                        Storyboard_Privil0Show.Begin(this);
                        Storyboard_Privil1Show.Begin(this);
                        Storyboard_Privil2Show.Begin(this);
                    }
                    else
                    {
                        // Removing the handler before adding it keeps it attached once, however
                        // many updates run.
                        Storyboard_UpdatePrivi.Completed -= Storyboard_UpdatePrivi_Completed;
                        Storyboard_UpdatePrivi.Completed += Storyboard_UpdatePrivi_Completed;
                        Storyboard_UpdatePrivi.Begin();
                    }
                }
            }
            catch (Exception error)
            {
                // Captures the current frame with file information so the log carries a location.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(new System.Diagnostics.StackFrame(true));
                WareHouseMaster.Data.LogHelper.WriteLog(error.ToString(), st);
            }

        }

        private void Storyboard_UpdatePrivi_Completed(object sender, EventArgs e)
        {
            loadImages();
            Storyboard_UpdatePriviEnd.Begin();
        }

        private void loadImages()
        {
            // Hiding all three slots first keeps the unused ones hidden. For example, with two
            // entries slot 2 stays hidden.
            gridPrivilList[0].Visibility = Visibility.Hidden;
            gridPrivilList[1].Visibility = Visibility.Hidden;
            gridPrivilList[2].Visibility = Visibility.Hidden;

            for (int i = 0; i < lsprivigedata.Count && i < 3; i++)
            {
                var privigeInfo = lsprivigedata[i];
                gridPrivilList[i].Visibility = Visibility.Visible;
                // The image path is the cache directory, a backslash, and the entry's short
                // picture name.
                string pngpath = PriroNia.Data.EvritraServices.Instance.GetCachePath() + "\\" + privigeInfo.getshortPicName();
                imgPrivilList[i].Source = PriroNia.Data.ImageSourceManager.Instance.Add(pngpath);



                tbPrivilList[i].Text = privigeInfo.des;
            }
        }
    }
}
