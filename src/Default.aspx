<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<html>
<head><title>SOLVEREN Plugin for Cisco NAC</title></head>
<body>
<form id="form1" runat="server">
<p>Values from:
<asp:DropDownList ID="ValSource" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ValSource_SelectedIndexChanged">
  <asp:ListItem Value="0">Antivirus server</asp:ListItem>
  <asp:ListItem Value="10">Software version</asp:ListItem>
</asp:DropDownList></p>
<p><asp:CheckBox ID="Autoselect" runat="server" Text="Autoselect" AutoPostBack="true" OnCheckedChanged="Autoselect_CheckedChanged1" />
Server name: <asp:TextBox ID="ServerName" runat="server" />
User name: <asp:TextBox ID="UserName" runat="server" />
Password: <asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="configRead" runat="server" Text="Read" OnClick="configRead_Click" />
<asp:Button ID="configWrite" runat="server" Text="Write" OnClick="configWrite_Click" />
<asp:Label ID="Label1" runat="server" /></p>
<p>Profile:
<asp:DropDownList ID="ProfileL1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ProfileL1_SelectedIndexChanged"><asp:ListItem>Own</asp:ListItem><asp:ListItem>Default</asp:ListItem><asp:ListItem>Hard</asp:ListItem><asp:ListItem>Soft</asp:ListItem></asp:DropDownList></p>
<table>
<tr><th></th><th>Healthy</th><th>Checkup</th><th>Transition</th><th>Quarantine</th><th>Infected</th></tr>
<tr><td>Antivirus database</td>
  <td><asp:TextBox ID="Healthy1" runat="server" /><asp:Label ID="HL1" runat="server" Text="*" Visible="false" /></td>
  <td><asp:TextBox ID="Checkup1" runat="server" /><asp:Label ID="CL1" runat="server" Text="*" Visible="false" /></td>
  <td><asp:TextBox ID="Transition1" runat="server" /><asp:Label ID="TL1" runat="server" Text="*" Visible="false" /></td>
  <td><asp:TextBox ID="Quarantine1" runat="server" /><asp:Label ID="QL1" runat="server" Text="*" Visible="false" /></td>
  <td><asp:TextBox ID="Infected1" runat="server" /><asp:Label ID="IL1" runat="server" Text="*" Visible="false" /></td></tr>
<tr><td>Software version</td>
  <td><asp:DropDownList ID="Healthy2" runat="server"><asp:ListItem>Recent</asp:ListItem><asp:ListItem>Build Changed</asp:ListItem><asp:ListItem>Minor Changed</asp:ListItem><asp:ListItem>Major Changed</asp:ListItem></asp:DropDownList></td>
  <td><asp:DropDownList ID="Checkup2" runat="server"><asp:ListItem>Recent</asp:ListItem><asp:ListItem>Build Changed</asp:ListItem><asp:ListItem>Minor Changed</asp:ListItem><asp:ListItem>Major Changed</asp:ListItem></asp:DropDownList></td>
  <td><asp:DropDownList ID="Transition2" runat="server"><asp:ListItem>Recent</asp:ListItem><asp:ListItem>Build Changed</asp:ListItem><asp:ListItem>Minor Changed</asp:ListItem><asp:ListItem>Major Changed</asp:ListItem></asp:DropDownList></td>
  <td><asp:DropDownList ID="Quarantine2" runat="server"><asp:ListItem>Recent</asp:ListItem><asp:ListItem>Build Changed</asp:ListItem><asp:ListItem>Minor Changed</asp:ListItem><asp:ListItem>Major Changed</asp:ListItem></asp:DropDownList></td>
  <td><asp:DropDownList ID="Infected2" runat="server"><asp:ListItem>Recent</asp:ListItem><asp:ListItem>Build Changed</asp:ListItem><asp:ListItem>Minor Changed</asp:ListItem><asp:ListItem>Major Changed</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>Protection status</td>
  <td><asp:DropDownList ID="Healthy3" runat="server"><asp:ListItem>Green</asp:ListItem><asp:ListItem>Orange</asp:ListItem><asp:ListItem>Red</asp:ListItem></asp:DropDownList></td>
  <td><asp:DropDownList ID="Checkup3" runat="server"><asp:ListItem>Green</asp:ListItem><asp:ListItem>Orange</asp:ListItem><asp:ListItem>Red</asp:ListItem></asp:DropDownList></td>
  <td><asp:DropDownList ID="Transition3" runat="server"><asp:ListItem>Green</asp:ListItem><asp:ListItem>Orange</asp:ListItem><asp:ListItem>Red</asp:ListItem></asp:DropDownList></td>
  <td><asp:DropDownList ID="Quarantine3" runat="server"><asp:ListItem>Green</asp:ListItem><asp:ListItem>Orange</asp:ListItem><asp:ListItem>Red</asp:ListItem></asp:DropDownList></td>
  <td><asp:DropDownList ID="Infected3" runat="server"><asp:ListItem>Green</asp:ListItem><asp:ListItem>Orange</asp:ListItem><asp:ListItem>Red</asp:ListItem></asp:DropDownList></td></tr>
</table>
<p><asp:Button ID="CheckB1" runat="server" Text="Check" OnClick="CheckB1_Click" />
<asp:Button ID="ReadB" runat="server" Text="Read" OnClick="ReadB_Click" />
<asp:Button ID="WriteB" runat="server" Text="Write" OnClick="WriteB_Click" />
<asp:Label ID="Status1" runat="server" /></p>
</form>
</body>
</html>
