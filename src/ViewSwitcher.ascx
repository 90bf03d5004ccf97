<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ViewSwitcher.ascx.cs" Inherits="PruebaTecnica.ViewSwitcher" %>
<div id="viewSwitcher">
    Vista <%: CurrentView %> | <a href="<%: SwitchUrl %>">Cambiar a <%: AlternateView %></a>
</div>
