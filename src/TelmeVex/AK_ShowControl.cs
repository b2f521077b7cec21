/*
 * Reveals controls one per timer tick: the start method hides them all and starts a WinForms
 * timer, and each tick shows the first hidden control in array order, then stops the timer once
 * none are hidden.
 */
using System;
using System.Windows.Forms;

namespace TelmeVex
{
  public  class AK_ShowControl
  {
      private Control[] MyControl;
      private int Interval;
      Timer MyTimer = new Timer();
      public AK_ShowControl(Control[] myControl , int interval)
      {
          this.MyControl = myControl;
          this.Interval = interval;
      }

      public void AK_ShowControls()
      {
          foreach (Control ctl in MyControl)
          {
              ctl.Visible = false;
          }

          MyTimer.Interval = this.Interval;
          MyTimer.Enabled = true;


          // Removing the handler before adding it means repeated starts attach it only once, so
          // each tick still reveals only one control.
          MyTimer.Tick -= new EventHandler(this.MyTimer_Tick);
          
            MyTimer.Tick += new EventHandler(MyTimer_Tick);
      }


      void MyTimer_Tick(object sender, EventArgs e)
      {
          foreach (Control ctl in MyControl)
          {
              if (ctl.Visible == false)
              {
                  ctl.Visible = true;
                  return; 
              }
             
              
          }

          // Reached only when every control is already visible.
          MyTimer.Enabled = false; 
      }
  }
}
