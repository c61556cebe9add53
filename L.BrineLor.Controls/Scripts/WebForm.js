// 所有页面共用：供窗体调用的ExJs，以及指向窗体的base
var base = window.external;

// 执行窗体传入的脚本并返回结果(WebForm.ExJs)
function ExJs(js) {
    return eval(js);
}

// 下拉框(<select>)：combobox('loadData', [{text, value}])、('select', value)、('clear')、('getValue')、('getText')
$.fn.combobox = function (method, param) {
    if (method == 'getValue') return this.val();
    if (method == 'getText') return this.find('option:selected').text();
    return this.each(function () {
        var box = $(this);
        if (method == 'loadData') {
            box.empty();
            $.each(param, function (i, item) { box.append($('<option></option>').val(item.value).text(item.text)); });
        }
        if (method == 'loadData' || method == 'clear') this.selectedIndex = -1;
        if (method == 'select') box.val(param);
    });
};

// 遮罩层：$(元素).modal()居中显示元素，$.modal.close()关闭
$.modal = {
    close: function () {
        $('#modalOverlay').remove();
        if ($.modal.box) $.modal.box.hide();
        $.modal.box = null;
    }
};
$.fn.modal = function () {
    $.modal.close();
    $('<div id="modalOverlay"></div>').css({ position: 'fixed', left: 0, top: 0, width: '100%', height: '100%', background: '#000', opacity: 0.3 }).appendTo(document.body);
    $.modal.box = this.css({ position: 'fixed', left: '50%', top: '50%', background: '#fff' }).show();
    this.css({ marginLeft: -this.outerWidth() / 2, marginTop: -this.outerHeight() / 2 });
    return this;
};

// sClick：与用户单击相同。单选框选中；其它元素(如<span class="checkbox">)切换checked属性。单击class="checkbox"的元素即触发
$(document).bind('sClick', function (e) {
    var el = $(e.target);
    if (el.is(':radio')) el.prop('checked', true);
    else if (el.attr('checked')) el.removeAttr('checked');
    else el.attr('checked', 'checked');
});
$(document).delegate('.checkbox', 'click', function () { $(this).trigger('sClick'); });
