/*
 * Builds the side menu as a fixed list of four entries shown in ListViewMenu. Tapping an entry
 * converts its MenuItemType to an integer and asks the application's main page to navigate there.
 */
using MathsQuiz.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    [DesignTimeVisible(false)]
    public partial class MenuPage : ContentPage
    {
        List<HomeMenuItem> menuItems;
        /// <summary>
        /// Read afresh on each access, so it follows whichever page is the application's main page
        /// at that moment.
        /// </summary>
        MainPage RootPage => Application.Current.MainPage as MainPage;
        public MenuPage()
        {
            InitializeComponent();

            menuItems = new List<HomeMenuItem>
            {
                new HomeMenuItem {Id = MenuItemType.GameMode, Title="📋 Practice" },
                new HomeMenuItem {Id = MenuItemType.Learn, Title="💡 Learn" },
                new HomeMenuItem {Id = MenuItemType.Share, Title="💌 Share" },
                new HomeMenuItem {Id = MenuItemType.RateUs, Title="❤ Rate us " },

            };

            ListViewMenu.ItemsSource = menuItems;

            ListViewMenu.ItemSelected += async (sender, e) =>
            {
                // Setting SelectedItem to null below raises this event again with no item, and
                // that call stops here.
                if (e.SelectedItem == null)
                    return;

                int id = (int)((HomeMenuItem)e.SelectedItem).Id;
                await RootPage.NavigateFromMenu(id);
                // Cleared after navigating, so the same row raises ItemSelected on its next tap.
                ListViewMenu.SelectedItem = null;
            };
        }
    }
}
