<%@ Page Title="Crear usuario" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Crear.aspx.cs" Inherits="PruebaTecnica.Crear" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p><asp:Label ID="lblIdCrear" runat="server" Text="Id" AssociatedControlID="txtIdCrear" /> <asp:TextBox ID="txtIdCrear" runat="server" /></p>
    <p><asp:Label ID="lblNombreCrear" runat="server" Text="Nombre" AssociatedControlID="txtNombreCrear" /> <asp:TextBox ID="txtNombreCrear" runat="server" /></p>
    <p><asp:Label ID="lblEdadCrear" runat="server" Text="Edad" AssociatedControlID="txtEdadCrear" /> <asp:TextBox ID="txtEdadCrear" runat="server" /></p>
    <p><asp:Label ID="lblEmailCrear" runat="server" Text="Email" AssociatedControlID="txtEmailCrear" /> <asp:TextBox ID="txtEmailCrear" runat="server" /></p>
    <asp:Button ID="btnCrear" runat="server" Text="Crear" OnClick="btnCrear_Click" />
</asp:Content>
