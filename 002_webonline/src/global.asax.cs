using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;


namespace web_online
{
    /// <summary>
    /// ASP.NET binds these application and session handlers by name. Every body is empty, so no
    /// start-up, error or session-end work happens here.
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Global()
        {
            InitializeComponent();
        }	

        /// <summary>
        /// Only creates the component container; nothing is added to it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public void Application_Start(Object sender, EventArgs e)
        {
            // Fires when the application is started
        }

        public void Session_Start(Object sender, EventArgs e)
        {
            // Fires when the session is started
        }

        public void Application_BeginRequest(Object sender, EventArgs e)
        {
            // Fires at the beginning of each request
        }

        public void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }

        public void Application_Error(Object sender, EventArgs e)
        { 
            // Fires when an error occurs 
        }

        public void Session_End(Object sender, EventArgs e)
        {
            // Fires when the session ends

        }

        public void Application_End(Object sender, EventArgs e)
        {
            // Fires when the application ends
        }
    }
}
