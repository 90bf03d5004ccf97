<%@ Page Title="Editar usuario" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Editar.aspx.cs" Inherits="PruebaTecnica.Editar" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:HiddenField ID="hfIDActualizar" runat="server" />
    <p><asp:Label ID="lblNombreActualizar" runat="server" Text="Nombre" AssociatedControlID="txtNombreActualizar" /> <asp:TextBox ID="txtNombreActualizar" runat="server" /></p>
    <p><asp:Label ID="lblEdadActualizar" runat="server" Text="Edad" AssociatedControlID="txtEdadActualizar" /> <asp:TextBox ID="txtEdadActualizar" runat="server" /></p>
    <p><asp:Label ID="lblEmailActualizar" runat="server" Text="Email" AssociatedControlID="txtEmailActualizar" /> <asp:TextBox ID="txtEmailActualizar" runat="server" /></p>
    <asp:Button ID="btnActualizar" runat="server" Text="Actualizar" OnClick="btnActualizar_Click" />
</asp:Content>
