// 所有页面共用：供窗体调用的ExJs，以及指向窗体的base
var base = window.external;

// 执行窗体传入的脚本并返回结果(WebForm.ExJs)
function ExJs(js) {
    return eval(js);
}
