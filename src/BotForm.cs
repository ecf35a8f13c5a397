using System;
using System.Drawing;
using System.Windows.Forms;
using CoC_Bot;

// ReSharper disable once CheckNamespace
/// <summary>
///     The main window: the last game query, and a button that starts and stops the bot.
/// </summary>
internal sealed class BotForm : Form
{
    #region public fields/properties/events

    internal static BotForm Instance;

    internal readonly Label m_QueryState;

    #endregion

    #region private fields/properties/events

    private readonly FlatButton2 m_StartStop;

    #endregion

    #region Constructors

    public BotForm()
    {
        Instance = this;
        Text = "Bot";
        ClientSize = new Size(320, 90);
        BackColor = Color.FromArgb(35, 35, 38);
        m_QueryState = new Label { Location = new Point(12, 12), Size = new Size(296, 20), ForeColor = Color.Silver };
        // Each new state is written to the log once.
        m_QueryState.TextChanged += (sender, e) => Logger.Info(m_QueryState.Text);
        m_StartStop = new FlatButton2 { Location = new Point(12, 44), Size = new Size(100, 30), Text = "Start" };
        m_StartStop.Click += HandleStartStopClick;
        // The button follows every start and stop, also the watcher's.
        Shown += (sender, e) => Core.Manager.RunningChanged += () => BeginInvoke(new Action(() => m_StartStop.Text = Core.Manager.IsRunning ? "Stop" : "Start"));
        Controls.Add(m_QueryState);
        Controls.Add(m_StartStop);
    }

    #endregion

    #region public methods

    /// <summary>
    ///     On the UI thread: starts the stopped bot and refreshes the button.
    /// </summary>
    internal void UpdateUiSafe()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(UpdateUiSafe));
            return;
        }
        if (!Core.Manager.IsRunning)
            Core.Manager.Start();
        m_StartStop.Text = Core.Manager.IsRunning ? "Stop" : "Start";
    }

    #endregion

    #region Methods

    private void HandleStartStopClick(object sender, EventArgs e)
    {
        if (!Core.Manager.IsRunning)
        {
            UpdateUiSafe();
            return;
        }
        Core.Manager.Stop();
        m_StartStop.Text = "Start";
    }

    #endregion
}
