// Stand-in for the phone that hosts the app (Android or iOS, which can't run here). It starts the
// app, prints each screen as text and takes one typed tap a line. It draws nothing: no images,
// no ads, no share sheet or store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MathsQuiz;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public sealed class Phone : IDisposable
    {
        /// <summary>One line of the screen, and what a tap on it does (null when it takes no tap).</summary>
        sealed class Item
        {
            public string Line;
            public string[] Names = new string[0];
            public Action Tap;
        }

        readonly MainLoop loop = new MainLoop();
        readonly TextWriter output;
        readonly App app;
        // Alerts and action sheets in the order the app asked for them; the first one is open.
        readonly List<object> dialogs = new List<object>();

        public static int Main()
        {
            using var phone = new Phone(Console.Out);
            while (true)
            {
                Console.Write(phone.Screen());
                Console.Write("> ");
                string line = Console.ReadLine();
                if (line == null)
                    return 0;
                if (Console.IsInputRedirected)
                    Console.WriteLine(line);
                phone.Tap(line);
            }
        }

        public Phone(TextWriter output)
        {
            this.output = output;
            SynchronizationContext.SetSynchronizationContext(loop);
            var services = new PlatformServices(loop);
            Device.PlatformServices = services;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(services);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => dialogs.Add(alert));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => dialogs.Add(sheet));

            app = new App();
            // A phone starts its platform afresh for a new MainPage, and the old modal pages go.
            app.PropertyChanging += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    while (app.MainPage.Navigation.ModalStack.Count > 0)
                        app.MainPage.Navigation.PopModalAsync(false);
            };
            Run(app.SendStart);
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        }

        /// <summary>The screen as text, the open alert or sheet last.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            text.AppendLine($"== {TopPage(out _).Title} ==");
            foreach (Item item in Items())
                text.AppendLine(item.Line);
            return text.ToString();
        }

        /// <summary>
        /// One typed tap: a shown button, toolbar item, row label or alert choice, or "menu" or
        /// "back".
        /// </summary>
        public void Tap(string line)
        {
            SynchronizationContext.SetSynchronizationContext(loop);
            line = line.Trim();
            Item item;
            if (dialogs.Count == 0 && line == "menu" && Root == app.MainPage && app.MainPage is FlyoutPage flyout)
                Run(() => flyout.IsPresented = true);
            else if (dialogs.Count == 0 && line == "back")
                Run(() =>
                {
                    // A back press that no page handles closes the app on a phone.
                    if (!Root.SendBackButtonPressed())
                        output.WriteLine("! Back was not handled: the phone closes the app");
                });
            else if ((item = Items().FirstOrDefault(i => i.Tap != null && i.Names.Any(name => Matches(name, line)))) != null)
                Run(item.Tap);
            else
                output.WriteLine("? " + line);
        }

        /// <summary>The lines below the title; while an alert or sheet is open, only its choices take a tap.</summary>
        IEnumerable<Item> Items()
        {
            Page page = TopPage(out bool toolbar);
            IEnumerable<Item> items = toolbar
                ? page.ToolbarItems.Select(tool => new Item { Line = $"[{tool.Text}]", Names = new[] { tool.Text }, Tap = ((IMenuItemController)tool).Activate })
                : Enumerable.Empty<Item>();
            items = items.Concat(Tree(page).SelectMany(ItemsOf));
            if (dialogs.Count == 0)
                return items;
            return items.Select(item => new Item { Line = item.Line }).Concat(DialogItems(dialogs[0]));
        }

        IEnumerable<Item> ItemsOf(Element element)
        {
            switch (element)
            {
                case Button button:
                    yield return new Item { Line = $"[{button.Text}]", Names = new[] { button.Text }, Tap = ((IButtonController)button).SendClicked };
                    break;
                case Label label when !string.IsNullOrEmpty(label.Text):
                    yield return new Item { Line = label.Text };
                    break;
                case ListView list:
                    int index = 0;
                    foreach (Cell cell in ((ITemplatedItemsView<Cell>)list).TemplatedItems)
                    {
                        string[] texts = Tree(cell).OfType<Label>().Select(label => label.Text).Where(text => !string.IsNullOrEmpty(text)).ToArray();
                        int row = index++;
                        yield return new Item { Line = "- " + string.Join(" ", texts), Names = texts, Tap = () => list.NotifyRowTapped(row, cell) };
                    }
                    break;
            }
        }

        IEnumerable<Item> DialogItems(object dialog)
        {
            if (dialog is AlertArguments alert)
            {
                yield return new Item { Line = "! " + alert.Title };
                yield return new Item { Line = "! " + alert.Message };
                foreach (var (choice, result) in new[] { (alert.Accept, true), (alert.Cancel, false) })
                    if (choice != null)
                        yield return new Item { Line = $"[{choice}]", Names = new[] { choice }, Tap = () => Answer(() => alert.SetResult(result)) };
            }
            else if (dialog is ActionSheetArguments sheet)
            {
                yield return new Item { Line = "! " + sheet.Title };
                foreach (string choice in sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).Where(choice => choice != null))
                    yield return new Item { Line = $"[{choice}]", Names = new[] { choice }, Tap = () => Answer(() => sheet.SetResult(choice)) };
            }
        }

        void Answer(Action setResult)
        {
            dialogs.RemoveAt(0);
            setResult();
        }

        /// <summary>The last modal page, else MainPage: the page the back button goes to.</summary>
        Page Root => app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;

        /// <summary>
        /// The page on top: Root, through a NavigationPage's current page and a FlyoutPage's
        /// detail or open flyout. toolbar tells whether a NavigationPage shows the page's toolbar
        /// items.
        /// </summary>
        Page TopPage(out bool toolbar)
        {
            Page page = Root;
            toolbar = false;
            while (true)
            {
                if (page is NavigationPage navigation)
                {
                    page = navigation.CurrentPage;
                    toolbar = true;
                }
                else if (page is FlyoutPage flyout)
                {
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                    toolbar = false;
                }
                else
                    return page;
            }
        }

        /// <summary>The visible elements under element, in tree order; a ListView's rows are its own.</summary>
        static IEnumerable<Element> Tree(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            if (element is ListView)
                yield break;
            foreach (Element child in ((IElementController)element).LogicalChildren)
                foreach (Element descendant in Tree(child))
                    yield return descendant;
        }

        static IEnumerable<Page> Pages(Page page) =>
            new[] { page }.Concat(((IElementController)page).LogicalChildren.OfType<Page>().SelectMany(Pages));

        static bool Matches(string name, string typed) =>
            string.Equals(name.Trim(), typed, StringComparison.OrdinalIgnoreCase)
            || (Plain(typed).Length > 0 && string.Equals(Plain(name), Plain(typed), StringComparison.OrdinalIgnoreCase));

        /// <summary>The text without its leading symbols and spaces, so "Practice" taps "📋 Practice".</summary>
        static string Plain(string text) => new string(text.SkipWhile(c => !char.IsLetterOrDigit(c)).ToArray()).Trim();

        /// <summary>
        /// Runs a tap, then what the app posted to its main loop, marking each page shown as a
        /// renderer would, so that its queued alerts are sent. An exception that escapes the app
        /// is printed and the phone goes on.
        /// </summary>
        void Run(Action action)
        {
            Catch(action);
            do
            {
                foreach (Page page in new[] { app.MainPage }.Concat(app.MainPage.Navigation.ModalStack).SelectMany(Pages))
                    page.IsPlatformEnabled = true;
            }
            while (loop.RunPending(Catch));
        }

        void Catch(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                output.WriteLine($"! {e.GetType().Name}: {e.Message}");
            }
        }
    }
}
